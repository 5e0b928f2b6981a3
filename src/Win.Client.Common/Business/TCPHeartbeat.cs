using System.Runtime.CompilerServices;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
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
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ReqJson;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartConnection()
		{
			_Client.StartConnection();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopConnection()
		{
			_Client.StopConnection();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SendCommand(string txt)
		{
			_Client.SendCommand(txt + "\r\n");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Client_OnErrorMsg(string e)
		{
			try
			{
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Client_OnRecevice(string e)
		{
			try
			{
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Client_OnStateInfo(string e, SocketState i)
		{
			try
			{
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
