/*
 * WCF service contract with two operations. One returns the server version string; the other takes
 * a user name and password and returns a FormAllows.
 */
using System;
using System.ServiceModel;
using Melrevio.ARMLib.Data;

namespace Melrevio.Gate.Wcf
{
    [ServiceContract()]
    public interface IGateService
    {
        [OperationContract()]
        String GetServerVersion();
        
        [OperationContract()]
        FormAllows Login(String userName, String password);
    }
}
