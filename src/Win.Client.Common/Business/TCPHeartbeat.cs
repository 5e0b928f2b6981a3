/*
 * Keeps a TCP connection to a heartbeat server and sends a fixed JSON request each time that
 * connection is established. The host comes from the HeartbeatIp app setting and the port is fixed
 * at 5555. The client retries the connection every 5000 ms, and each Connection state event
 * resends the request. Received data and error messages are ignored.
 */
using System.Text;
using Win.Framework.Socket;

namespace Win.Client.Common.Business
{
	public class TCPHeartbeat
	{
		private readonly AsyncTcpClient _Client;

		private readonly string _IP;

		private readonly int _Port;

		private readonly string _ReqJson;

		/// <summary>
		/// The json given here is sent unchanged, with CRLF added, after every connect; nothing is
		/// sent until StartConnection is called.
		/// </summary>
		public TCPHeartbeat(string json)
		{
			_IP = System.Configuration.ConfigurationManager.AppSettings["HeartbeatIp"];
			_Port = 5555;
			_ReqJson = json;
			_Client = new AsyncTcpClient();
			_Client.ServerIp = _IP;
			_Client.ServerPort = _Port;
			_Client.Encoding = Encoding.UTF8;
			_Client.ReConnectionTime = 5000;
			_Client.OnRecevice += new AsyncTcpClient.ReceviceEventHandler(Client_OnRecevice);
			_Client.OnStateInfo += new AsyncTcpClient.StateInfoEventHandler(Client_OnStateInfo);
			_Client.OnErrorMsg += new AsyncTcpClient.ErrorMsgEventHandler(Client_OnErrorMsg);
		}

		public string ReqJson
		{
			get
			{
				return _ReqJson;
			}
		}

		public void StartConnection()
		{
			_Client.StartConnection();
		}

		public void StopConnection()
		{
			_Client.StopConnection();
		}

		public void SendCommand(string txt)
		{
			// Each command is terminated with CRLF before being handed to the client.
			_Client.SendCommand(txt + "\r\n");
		}

		private void Client_OnErrorMsg(string e)
		{
			try
			{
			}
			catch
			{
			}
		}

		private void Client_OnRecevice(string e)
		{
			try
			{
			}
			catch
			{
			}
		}

		private void Client_OnStateInfo(string e, SocketState i)
		{
			try
			{
				// Only the Connection state triggers a send, so a reconnect after a drop repeats
				// the request.
				if (i == SocketState.Connection)
				{
					SendCommand(ReqJson);
				}
			}
			catch
			{
			}
		}
	}
}
