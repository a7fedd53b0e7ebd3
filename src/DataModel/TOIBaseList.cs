/*
 * Gives a generic list a Naam so that the collection can be named.
 */
using System;
using System.Collections.Generic;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class TOIBaseList<T> : System.Collections.Generic.List<T>
    {
        public string Naam { get; set; }
    }
}
