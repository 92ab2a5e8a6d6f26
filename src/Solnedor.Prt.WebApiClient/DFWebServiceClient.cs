using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Solnedor.Prt.WebApiClientTypes;

namespace Solnedor.Prt.WebApiClient {
	/// <summary>
	/// Web 服务客户端
	/// </summary>
	public class DFWebServiceClient {
		/// <summary>
		/// 请求 Web 服务
		/// </summary>
		/// <param name="inAddr">服务器地址</param>
		/// <param name="inName">认证用户名</param>
		/// <param name="inPwd">认证密码</param>
		/// <param name="inData">数据</param>
		/// <returns>请求结果,错误码为 0 表示没有错误。</returns>
		public virtual RequestWebResult RequestWeb(string inAddr, string inName, string inPwd, string inData) {
			RequestWebResult ret = new RequestWebResult();
			// The result starts in a failed state and is only marked as successful once the reply
			// says so.
			ret.error = -1;
			ret.errorMessage = "Timeout";
			ret.data = "";
			System.Net.HttpWebRequest req;

			req = WebRequest.CreateHttp(inAddr);
			byte[] bytesToWrite = Encoding.UTF8.GetBytes(inData);
			req.Method = "POST";
			req.ContentType = "application/json";

			// 认证信息。
			string loginInfo = inName + ":" + inPwd;
			// The credentials are joined as "name:password", UTF-8 encoded, then Base64 encoded.
			// For example, "a:b" becomes "YTpi".
			loginInfo = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(loginInfo));
			// Set before the body is written, after which headers can no longer change.
			req.Headers["Authorization"] = "Basic " + loginInfo;

			// 先异步获取数据流,添加数据内容
			RequestWebCallbackObjectStream cb = new RequestWebCallbackObjectStream();
			cb.req = req;
			AsyncCallback cbAsyncStream = new AsyncCallback(RequestWebCallbackStream);
            IAsyncResult resultStream = req.BeginGetRequestStream(cbAsyncStream, cb);
			// Waits at most 4 seconds for RequestWebCallbackStream to signal. If it does not, the
			// method returns before any data is written.
			if (!cb.stopWaitHandle.WaitOne(4000)) {
				return new RequestWebResult() {
					errorMessage = "Stream timeout",
				};
			}
			Stream stream = cb.ret;
			if (stream == null) {
				return new RequestWebResult() {
					errorMessage = "Stream write error",
				};
			}
			stream.Write(bytesToWrite, 0, bytesToWrite.Length);
			stream.Close();

			RequestWebCallbackObject c = new RequestWebCallbackObject();
			c.req = req;
			AsyncCallback cbAsync = new AsyncCallback(RequestWebCallback);
			IAsyncResult result = req.BeginGetResponse(cbAsync, c);
			// Waits at most 4 seconds for the reply. After a timeout the callback may still finish
			// later, but nothing reads its result any more.
			if (!c.stopWaitHandle.WaitOne(4000)) {
				return new RequestWebResult() {
					errorMessage = "Response timeout",
				};
			}

			// Only error 0 passes the data on. Any other code is reported as -1 with the server's
			// message and empty data.
			if (c.ret.error == 0) {
				// 返回内容
				ret.error = 0;
				ret.errorMessage = "";
				ret.data = c.ret.data;
			} else {
				// 返回错误
				ret.error = -1;
				ret.errorMessage = c.ret.errorMessage;
				ret.data = "";
			}
			return ret;
		}

		/// <summary>
		/// 回调保持对象
		/// </summary>
		public class RequestWebCallbackObject {
			/// <summary>
			/// 请求
			/// </summary>
			public WebRequest req;
			/// <summary>
			/// 等待句柄
			/// </summary>
			public AutoResetEvent stopWaitHandle = new AutoResetEvent(false);
			/// <summary>
			/// 返回内容
			/// </summary>
			public DFTransport ret = new DFTransport();
		}

		/// <summary>
		/// 回调保持对象
		/// </summary>
		public class RequestWebCallbackObjectStream {
			/// <summary>
			/// 请求
			/// </summary>
			public WebRequest req;
			/// <summary>
			/// 等待句柄
			/// </summary>
			public AutoResetEvent stopWaitHandle = new AutoResetEvent(false);
			/// <summary>
			/// 请求数据流
			/// </summary>
			public Stream ret;
		}

		/// <summary>
		/// 回调过程
		/// </summary>
		/// <param name="ar"></param>
		public virtual void RequestWebCallback(IAsyncResult ar) {
			RequestWebCallbackObject state = (RequestWebCallbackObject)ar.AsyncState;
			// Starts from a fresh object so the catch block always has something to record the
			// error in.
			state.ret = new DFTransport();
			try {
				using WebResponse response = state.req.EndGetResponse(ar);
				Stream stream = response.GetResponseStream();

				// Read it back
				StreamReader sr = new StreamReader(stream);
				string jsonString = sr.ReadToEnd();

				DFTransport dfRet = JsonConvert.DeserializeObject<DFTransport>(jsonString);
				// An empty body deserializes to null; it is reported like any other bad reply.
				if (dfRet == null) throw new Exception("Empty reply");
				state.ret = dfRet;
			} catch (Exception e) {
				state.ret.error = -1;
				state.ret.errorMessage = e.Message;
			}
			// Set is outside the try, so the waiting caller is released after both success and
			// failure.
			state.stopWaitHandle.Set();

		}

		/// <summary>
		/// 回调过程的流
		/// </summary>
		/// <param name="ar"></param>
		public virtual void RequestWebCallbackStream(IAsyncResult ar) {
			RequestWebCallbackObjectStream state = (RequestWebCallbackObjectStream)ar.AsyncState;
			try {
				state.ret = state.req.EndGetRequestStream(ar);
			} catch (Exception) {
				// A null stream tells RequestWeb that the upload channel could not be opened.
				state.ret = null;
			}
			state.stopWaitHandle.Set();
		}
	}
}
