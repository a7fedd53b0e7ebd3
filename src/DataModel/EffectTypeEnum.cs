/*
 * Lists effect kinds as a uint enum numbered from zero in declared order, so inserting a member
 * shifts every later value.
 */
namespace TorvoVo.DataModel
{
    public enum EffectTypeEnum : uint
    {
        eiNietIngevuld,
        eiUitgestroomdeMassa,
        eiOevercontaminatie,
        eiVolumeContaminatie,
        eiLC50gewogen,
        eiBluswatervolume,
        eiFalenRWZI,
        eiNOFalenRWZI,
        eiInhibitieRWZI,
        eiNOInhibitieRWZI,
        eiSlibDeactiveringRWZI,
        eiNOSlibDeactiveringRWZI,
        eiFalenBWZI,
        eiInhibitieBWZI,
        eiSlibDeactiveringBWZI,
        eiNOSlibDeactiveringBWZI
    }
}
