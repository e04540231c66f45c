/*
 * Keeps an exponential moving average, moving the stored value a fraction "part" of the way toward
 * each new sample.
 */
namespace Melrevio.UUtils
{
    public class ProtAverageMeasure
    {
        public ProtAverageMeasure()
        {
            
        }

        public ProtAverageMeasure(double last, bool assigned)
        {
            _last = last;
            _assigned = assigned;
        }

        private double _last;
        private bool _assigned = false;
        /// <summary>
        /// The first call stores newValue as it is. On later calls, last 10, new 20 and part 0.25
        /// give 10 + 0.25*10 = 12.5. Part 1 follows the input, and part 0 keeps the old value.
        /// </summary>
        public double CalcAverage(double newValue, double part)
        {
            if (_assigned)
            {
                var delta = newValue - _last;
                delta *= part;
                _last += delta;
            }
            else
            {
                _last = newValue;
                _assigned = true;
            }
            return _last;
        }
    }
}
