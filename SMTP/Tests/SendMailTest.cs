/*
 * Checks SendMail against an in-process SMTP sink that listens on the loopback address on a
 * background thread. The sink is started before the mail is sent, so it is already accepting when
 * SendMail connects. Wait then joins the thread and returns every line the client sent. The
 * assertions look in that transcript for the envelope addresses, the subject, the body, and the
 * attachment in base64.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NUnit.Framework;
using Sytarix.Tests;

namespace SMTP.Tests
{
	[TestFixture]
	public class SendMailTest
	{
		/// <summary>
		/// Test helper: an SMTP sink on 127.0.0.1:25 that takes one message and records the session.
		/// </summary>
		private class SmtpSink
		{
			/// <summary>
			/// Filled by the server thread and read only through Wait, after the Join.
			/// </summary>
			public StringBuilder Received = new StringBuilder();
			/// <summary>
			/// Binding the listener in the constructor, before SendMail runs, means the connection
			/// finds a server already listening.
			/// </summary>
			private TcpListener mListener = new TcpListener(IPAddress.Loopback, 25);
			private Thread mThread;

			public SmtpSink()
			{
				mListener.Start();
				mThread = new Thread(new ThreadStart(Serve));
				mThread.Start();
			}

			/// <summary>
			/// Serves one client only. After the 220 greeting, DATA switches to message mode with
			/// 354, and in that mode only a line holding a single "." ends the message with 250.
			/// QUIT is answered with 221 and ends the loop. Any other command gets 250.
			/// </summary>
			private void Serve()
			{
				TcpClient client = mListener.AcceptTcpClient();
				StreamReader reader = new StreamReader(client.GetStream());
				StreamWriter writer = new StreamWriter(client.GetStream());
				writer.AutoFlush = true;
				writer.Write("220 sink\r\n");
				bool data = false;
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					Received.Append(line + "\n");
					if (data)
					{
						if (line == ".") { data = false; writer.Write("250 queued\r\n"); }
					}
					else if (line.StartsWith("DATA")) { data = true; writer.Write("354 go on\r\n"); }
					else if (line.StartsWith("QUIT")) { writer.Write("221 bye\r\n"); break; }
					else writer.Write("250 ok\r\n");
				}
				// Stopping the listener after the first session means each sink takes exactly one
				// connection.
				client.Close();
				mListener.Stop();
			}

			public string Wait()
			{
				// Join waits at most 10 seconds. If the session is still open by then, whatever
				// has been received so far is returned.
				mThread.Join(10000);
				return Received.ToString();
			}
		}

		[Test]
		public void MessageArrivesAtTheServer()
		{
			File.WriteAllText("attached.txt", "attachment body");
			SmtpSink sink = new SmtpSink();
			SendMail mail = new SendMail();
			mail.SetParamValue("SMTPServer", "127.0.0.1");
			mail.SetParamValue("FromAddress", "build@example.org");
			mail.SetParamValue("ToAddressList", "a@example.org;b@example.org");
			mail.SetParamValue("Subject", "Build done");
			mail.SetParamValue("Body", "All steps ran.");
			// The blank part after the semicolon names no attachment.
			mail.SetParamValue("AttachmentList", "attached.txt;");
			mail.Execute(new TestLog());

			string session = sink.Wait();
			StringAssert.Contains("MAIL FROM: <build@example.org>", session);
			StringAssert.Contains("RCPT TO: <a@example.org>", session);
			StringAssert.Contains("RCPT TO: <b@example.org>", session);
			StringAssert.Contains("Subject: Build done", session);
			StringAssert.Contains("All steps ran.", session);
			// The attachment's text is expected in the session as the base64 of its ASCII bytes.
			StringAssert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("attachment body")), session);
		}
	}
}
