/*
 * Defines the provider contract: raise DataProviderHandler to publish a message and take relayed
 * messages through ReceiveMessage; providers are also disposable.
 */
using System;
using ProjectDataProvider.Classes;

namespace ProjectDataProvider.Interfices
{
    public delegate void DataProviderEventHandler(IDataProvider sender, DataProviderMessage mess);
  
    public interface IDataProvider : IDisposable
    {
      
        void ReceiveMessage(DataProviderMessage message);

     
        event DataProviderEventHandler DataProviderHandler;
    }
}
