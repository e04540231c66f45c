/*
 * Writes one keyed element: indexed or named parameters of several types, nested elements keyed by
 * string or int, and resource-backed named parameters.
 */
using System;

namespace Melrevio.CZGLib.ETAL
{
    public interface  IETALElementWriter
    {
        IETALWriter DocumentWriter
        {
            get;
        }
        string SectionName { get; }
        string ElementKey { get; }
         /// <summary>
         /// Each write returns an IETALElementWriter, so calls can be chained in one expression.
         /// </summary>
         IETALElementWriter WriteParameter(int paramIndex, string paramValue);
         IETALElementWriter WriteParameter(int paramIndex, int paramValue);
         /// <summary>
         /// precision defaults to 0 when omitted.
         /// </summary>
         IETALElementWriter WriteParameter(int paramIndex, double paramValue, int precision = 0);
         IETALElementWriter WriteParameter(int paramIndex, bool paramValue);
         IETALElementWriter WriteParameter(int paramIndex, Object paramValue);
        IETALElementWriter WriteParameter(int paramIndex, uint paramValue);
        IETALElementWriter WriteElement(string elementKey);
        IETALElementWriter WriteElement(int elementKey);
        IETALElementWriter WriteNamedParameter(string parameterName, int paramValue);
        IETALElementWriter WriteNamedParameter(string parameterName, string paramValue);
        IETALElementWriter WriteNamedParameterToResource(int subKey, string parameterName, string paramValue);
        IETALElementWriter WriteNamedParameterToResource(int subKey,CZG.LangStringParameter paramValue);
    }
}
