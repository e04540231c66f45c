using System.Linq;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   A czg subscribed parameter. </summary>

    public class SubscribedParameter : CZGElement<SubscribedParameterList>
    {
        /// <summary>   Gets the parameter. </summary>
        /// <value> The parameter. </value>
        public ICzgParameter Parameter { get; private set; }

        /// <summary>
        /// Wraps a parameter so it can live in the config's subscription list.
        /// </summary>
        public SubscribedParameter(ICzgParameter param)
        {
            this.Parameter = param;
        }
    }

    public class SubscribedParameterList : CzgElementListComponent2<SubscribedParameter>
    {
        /// <summary>   Gets the name of the component. </summary>
        /// <value> The name of the component. </value>
        public override string ComponentName
        {
            get { return "SubscribedParameterList"; }
        }

        public SubscribedParameterList(CzgConfig2 owner) : base(owner)
        {
        }

        /// <summary>   Добавить. </summary>
        /// <param name="param">    . </param>
        public void Add(ICzgParameter param)
        {
            // Null parameters are ignored.
            if (param==null)
                return;
            var sPar = new SubscribedParameter(param);
            Add(sPar);
        }

        /// <summary>   Remove. </summary>
        /// <param name="param">    . </param>
        public void Remove(ICzgParameter param)
        {
            // Removes entries equal to the first wrapper found for the parameter. When nothing
            // matches, sParam is null and nothing is removed.
            SubscribedParameter sParam = this.ToList().FirstOrDefault(x => x.Parameter.Equals(param));
            RemoveAll(x => x.Equals(sParam));
        }

    }
}
