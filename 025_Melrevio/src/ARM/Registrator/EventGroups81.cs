/*
 * Enumerates event groups, with None as zero and six groups numbered from one.
 */
namespace Melrevio.ARM.Registrator
{
    public enum EventGroups81
    {
        None = 0
        , DSPStates
        , Imos
        , SSF
        , RecCircuits
        , ProtectInOut
        , MatrixOutputs
    } ;
    
}
