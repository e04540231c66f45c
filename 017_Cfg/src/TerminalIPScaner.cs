/*
 * Finds terminals on one network interface by UDP broadcast and collects their replies. Search
 * broadcasts a request from each IPv4 address of the interface to port 50000. Meanwhile Run, on a
 * worker task, listens on port 50001 and passes each datagram to RecieveCallback, which parses it
 * into FindedTerminalIPs. The search ends when no reply comes for 5 seconds or the 30-second timer
 * fires; both cancel the shared token source and clear isSearch, which Search polls before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Cfg
{
	public class TerminalIPScaner : IDisposable
	{
		#region Const

		private const string FindRequestString = "t_search\0";
		private const string AnswerResponseString = "t_find";

		private const int ListenPort = 50001;
		private const int TerminalListenPort = 50000;

		#endregion

		#region Static

		/// <summary>
		/// Keeps interfaces that are up, support multicast, have IPv4 settings and are not the
		/// loopback; a failure while listing is logged and the interfaces gathered so far are
		/// returned.
		/// </summary>
		public static List<NetworkInterface> GetNetworkInterfaces(Action<string, Exception> logger = null)
		{
			var networkInterfacesList = new List<NetworkInterface>();

			try
			{
				foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (networkInterface.OperationalStatus != OperationalStatus.Up
						|| !networkInterface.SupportsMulticast
						|| networkInterface.GetIPProperties().GetIPv4Properties() == null)
					{
						continue;
					}

					int index = networkInterface.GetIPProperties().GetIPv4Properties().Index;
					try
					{
						if (NetworkInterface.LoopbackInterfaceIndex == index)
						{
							continue;
						}
					}
					catch (NetworkInformationException)
					{
						continue;
					}

					networkInterfacesList.Add(networkInterface);
				}
			}
			catch (Exception ex)
			{
				logger?.Invoke(ex.ToString(), ex);
			}

			return networkInterfacesList;
		}

		#endregion

		#region Constructor

		private readonly ManualResetEvent UdpRecieved = new ManualResetEvent(false);
		private readonly UdpClient _udp;
		public readonly List<TermSearchInfo> FindedTerminalIPs = new List<TermSearchInfo>();
		private readonly CancellationTokenSource _ctSource = new CancellationTokenSource();
		private readonly int _searchTimeout = 30000;
		private volatile bool isSearch;
		private Action<string, Exception> _logger;
		private Timer _searchTimer;

		public TerminalIPScaner(NetworkInterface networkInterface, Action<string, Exception> logger = null)
		{
			this._networkInterface = networkInterface;
			this._logger = logger;
			try
			{
				// If binding fails, _udp stays null and Search returns at once without sending
				// anything.
				_udp = new UdpClient(new IPEndPoint(IPAddress.Any, ListenPort));
			}
			catch (SocketException ex)
			{
				_logger?.Invoke(ex.ToString(), ex);
			}
		}

		#endregion

		#region Method

		private NetworkInterface _networkInterface;

		public void Search()
		{
			if (_udp == null)
				return;

			isSearch = true;

			// One-shot timer: it fires once after _searchTimeout and ends the search even while
			// replies keep arriving.
			_searchTimer = new Timer(_ =>
			{
				_ctSource?.Cancel();
				isSearch = false;
			}, null, _searchTimeout, Timeout.Infinite);

			Task.Factory.StartNew(() => Run(_ctSource.Token));

			// Each IPv4 address gets its own socket bound with port 0, so the system picks the
			// source port and the request is sent from that address.
			foreach (var unicastAddress in _networkInterface.GetIPProperties().UnicastAddresses)
			{
				if (unicastAddress.Address.AddressFamily != AddressFamily.InterNetwork)
					continue;

				var endPoint = new IPEndPoint(unicastAddress.Address, 0);

				UdpClient client;
				try
				{
					client = new UdpClient(endPoint);
				}
				catch (SocketException ex)
				{
					_logger?.Invoke(ex.ToString(), ex);
					continue;
				}

				client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
				client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);

				var buffer = Encoding.Default.GetBytes(FindRequestString);
				var address = new IPEndPoint(IPAddress.Broadcast, TerminalListenPort);

				client.Send(buffer, buffer.Length, address);
				client.Close();
			}

			while (isSearch)
				Thread.Sleep(500);

			_searchTimer.Dispose();
			_searchTimer = null;
		}

		/// <summary>
		/// Issues one receive at a time and waits for its callback; after 5 seconds with no
		/// datagram it cancels the token. Replies at 1 s and 3 s therefore end the search near 8 s.
		/// The token source is never renewed, so a second Search on the same instance finds it
		/// already cancelled.
		/// </summary>
		private void Run(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				UdpRecieved.Reset();

				_udp?.BeginReceive(RecieveCallback, null);

				if (!UdpRecieved.WaitOne(5000))
					_ctSource.Cancel();
			}

			isSearch = false;
		}

		private void RecieveCallback(IAsyncResult ar)
		{
			try
			{
				try
				{
					IPEndPoint remoteEp = null;
					var buffer = _udp.EndReceive(ar, ref remoteEp);
					var str = Encoding.Default.GetString(buffer);

					if (!str.StartsWith(AnswerResponseString))
						return;

					// Reply layout read below: the marker, a 16-bit Modbus address at bytes 7 and
					// 8 in machine byte order, then from byte 9 a zero-terminated name followed by
					// a 16-bit port.
					if (buffer.Length < 9)
						return;

					var addressModbus = BitConverter.ToInt16(buffer, 7);

					string name = String.Empty;
					byte[] nameRaw = new byte[0];
					int port = 502;

					// With only 9 or 10 bytes, the name stays empty and the port stays 502.
					if (buffer.Length > 10)
					{
						UTF8Encoding utf8 = new UTF8Encoding(false, true);
						try
						{
							var t = buffer.Skip(9).TakeWhile(x => x != 0).ToArray();
							nameRaw = t;
							name = utf8.GetString(t);
							// If the port bytes lie past the buffer end, or the name is not valid
							// UTF-8, the catch re-reads the name as code page 1251; nameRaw is
							// already set and the port keeps 502.
							port = BitConverter.ToUInt16(buffer, 9 + t.Length + 1);
							if (port == 0) // для старых версий модуля МЕК, точкой входа которых являлся КПС, значение порта нулевое, соответственно ставим значение по умолчанию TCP порта
								port = 502;
						}
						catch
						{
							name = Encoding.GetEncoding(1251).GetString(buffer.Skip(9).TakeWhile(x => x != 0).ToArray());
						}
					}

					// A reply is added only once per name, address and port; the Modbus address is
					// not part of the match.
					if (FindedTerminalIPs.FirstOrDefault(t => t.Name.Equals(name) && t.IP.Equals(remoteEp.Address) && t.Port == port) == null)
						FindedTerminalIPs.Add(new TermSearchInfo(remoteEp.Address, addressModbus, name, nameRaw, port));
				}
				catch (Exception)
				{

				}

			}
			finally
			{
				// Set in finally, so even a rejected or malformed datagram lets Run issue its next
				// receive.
				UdpRecieved.Set();
			}
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			_udp?.Close();
		}

		#endregion
	}
}
