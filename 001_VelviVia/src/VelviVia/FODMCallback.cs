using MapShots.COM.FODM;
using ZalnoLio.FODD;

namespace VelviVia
{
    /// <summary>
    /// Wraps the host's IfoCallBack. Progress is reported as Offset plus the value of the current
    /// part; a null callback reports nothing. Throws CanceledException when the host cancels.
    /// </summary>
    public class FODMCallback
    {
        private readonly IfoCallBack _callBack;
        private double _value;

        public FODMCallback(IfoCallBack callBack)
        {
            _callBack = callBack;
        }

        public double Offset { get; set; }

        public void StartProgress(FODM_ProgressTypes type, double min, double max)
        {
            _value = 0;
            if (_callBack != null) _callBack.StartProgress(type, min, max);
        }

        public void Progress(double value)
        {
            _value = value;
            if (_callBack != null && !_callBack.Progress(Offset + value))
                throw new CanceledException();
        }

        public void Increment(double step)
        {
            Progress(_value + step);
        }

        public void EndProgress()
        {
            if (_callBack != null) _callBack.EndProgress();
        }
    }
}
