/*
 * Models a pump well filled by an inflow QMFT. From its volume V and duration T it derives the
 * inflow rate, the time until the activation volume is reached, the pumped and overflow volumes,
 * and the overflow and pump durations. All the work runs once in the constructor. Values are kept
 * as decimal and exposed as double through read-only properties, and the two log methods write the
 * inputs and results to the calculation log.
 */
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using System;

namespace TorvoVo.nodes
{
  internal class PompPutVolumeCalculator
  {

    public double FlowIn { get { return (double)_flowIn; } }
    public double TimeElapsedUntilActivationVolumeReached { get { return (double)_timeElapsedUntilActivationVolumeReached; } }
    public double TotalPumpedAwayWhileFlowIsComingIn { get { return (double)_totalPumpedAwayWhileFlowIsComingIn; } }
    public double VolumeAboveActivationVolume { get { return (double)_volumeAboveActivationVolume; } }
    public double TotalPumpedVolume { get { return (double)_totalPumpedVolume; } }
    public double TotalOverflowVolume { get { return (double)_totalOverflowVolume; } }
    public double OverflowTime { get { return (double)_overflowTime; } }
    public double PumpTime { get { return (double)_pumpTime; } }

    private QMFT _qmftIn;
    /// <summary>
    /// The inputs are converted to decimal once, so all of the volume arithmetic below is done in
    /// decimal.
    /// </summary>
    private decimal _pumpActivationVolume;
    private decimal _pumpWellVolume;
    private decimal _pumpCapacity;

    private decimal _flowIn;
    private decimal _timeElapsedUntilActivationVolumeReached;
    private decimal _totalPumpedAwayWhileFlowIsComingIn;
    private decimal _volumeAboveActivationVolume;
    private decimal _totalPumpedVolume;
    private decimal _totalOverflowVolume;
    private decimal _overflowTime;
    private decimal _pumpTime;

    public PompPutVolumeCalculator(QMFT qmftIn, double pumpActivationVolume, double pumpWellVolume, double pumpCapacity)
    {
      _qmftIn = qmftIn;
      _pumpActivationVolume = Convert.ToDecimal(pumpActivationVolume);
      _pumpWellVolume = Convert.ToDecimal(pumpWellVolume);
      _pumpCapacity = Convert.ToDecimal(pumpCapacity);

      CalculateVolumes();
    }

    private void CalculateVolumes()
    {
      // T must be nonzero, because decimal division throws on zero. A V of zero makes _flowIn
      // zero, and the next line then divides by it. Example: V 100 over T 10 gives 10 per unit
      // time, and an activation volume of 20 is reached at 2.
      _flowIn = (decimal)_qmftIn.V / (decimal)_qmftIn.T;
      _timeElapsedUntilActivationVolumeReached = _pumpActivationVolume / _flowIn;

      // This is the time left after activation, clamped to 0 when activation is not reached within
      // T. With the example, 10 − 2 = 8.
      decimal timePuttingIn = Math.Max((decimal)_qmftIn.T - _timeElapsedUntilActivationVolumeReached, 0.0M);
      // The pump removes at most the inflow rate: 8 × min(6, 10) = 48.
      _totalPumpedAwayWhileFlowIsComingIn = timePuttingIn * Math.Min(_pumpCapacity, _flowIn);

      // Excess inflow over the pump rate, capped by the well space above the activation level. An
      // activation reached exactly at T counts as 1. Example: 8 × (10 − 6) = 32, capped at 50 − 20 =
      // 30.
      _volumeAboveActivationVolume = Math.Min(
          (_timeElapsedUntilActivationVolumeReached == (decimal)_qmftIn.T ? 1 : timePuttingIn)
            * Math.Max(_flowIn - _pumpCapacity, 0),
          _pumpWellVolume - _pumpActivationVolume
        );

      // With the example, 48 + 30 = 78.
      _totalPumpedVolume = _totalPumpedAwayWhileFlowIsComingIn + _volumeAboveActivationVolume;
      _totalOverflowVolume = (decimal)_qmftIn.V - _totalPumpedVolume - _pumpActivationVolume ;

      // The excess inflow beyond what fits above the activation level: 8 × (10 − 6) − 50 + 20 = 2.
      decimal totalOverflowVolume = timePuttingIn * (_flowIn - _pumpCapacity) - _pumpWellVolume + _pumpActivationVolume;
      _totalOverflowVolume = Math.Max(totalOverflowVolume, 0.0M);


      if (_totalOverflowVolume > 0)
      {
        // The free well space divided by the net filling rate: (50 − 20) / (10 − 6) = 7.5.
        // Overflow therefore starts at 2 + 7.5 = 9.5 and lasts 0.5 until T. When there is no
        // overflow, _overflowTime keeps its default of 0.
        decimal timeAfterPumpWellIsFull = (_pumpWellVolume - _pumpActivationVolume) / (_flowIn - _pumpCapacity);
        decimal timeToOverflow = _timeElapsedUntilActivationVolumeReached + timeAfterPumpWellIsFull;
        _overflowTime = (decimal)_qmftIn.T - timeToOverflow;
      }

      if (_totalPumpedVolume > 0)
      {
        // Pumping continues after the inflow stops until the stored excess is drained: 8 + 30 / 6
        // = 13.
        _pumpTime = timePuttingIn + (_volumeAboveActivationVolume / _pumpCapacity);
      }
    }


    public void LogInputValues()
    {
      CalculationLog.LogMethodName("-------------Input for PompPut calculation-------------");
      CalculationLog.LogMethodName("QMFT in: ", _qmftIn);
      CalculationLog.LogMethodName("Pump activation volume: " + _pumpActivationVolume);
      CalculationLog.LogMethodName("Pump well volume: " + _pumpWellVolume);
      CalculationLog.LogMethodName("PumpCapacity: " + _pumpCapacity);
      CalculationLog.LogMethodName("-------------End input for PompPut calculation-------------");
    }

    public void LogOutputValues()
    {
      CalculationLog.LogMethodName("-------------Output for PompPut calculation-------------");
      CalculationLog.LogMethodName("FlowIn: " + FlowIn);
      CalculationLog.LogMethodName("TimeElapsedUntilActivationVolumeReached: " + TimeElapsedUntilActivationVolumeReached);
      CalculationLog.LogMethodName("TotalPumpedAwayWhileFlowIsComingIn: " + TotalPumpedAwayWhileFlowIsComingIn);
      CalculationLog.LogMethodName("VolumeAboveActivationVolume: " + VolumeAboveActivationVolume);
      CalculationLog.LogMethodName("TotalPumpedVolume: " + TotalPumpedVolume);
      CalculationLog.LogMethodName("TotalOverflowVolume: " + TotalOverflowVolume);
      CalculationLog.LogMethodName("Time of overflow: " + OverflowTime);
      CalculationLog.LogMethodName("Time of pumping: " + PumpTime);
      CalculationLog.LogMethodName("-------------End output for PompPut calculation-------------");
    }

  }
}
