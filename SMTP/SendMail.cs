/*
 * Gathers mail settings by name through SetParamValue, then Execute builds a System.Web.Mail
 * message from them and sends it through SmtpMail. The six fields keep their values across calls
 * until Clear resets them to empty strings, so a reused instance still holds earlier settings
 * unless it is cleared. ParameterDefs lists the same six names that SetParamValue accepts.
 */
using System;
using System.Web.Mail;
using System.Collections;
using Sytarix.Interface;

namespace SMTP
{
	/// <summary>
	/// Command class to send a mail using SMTP.
	/// </summary>
	public class SendMail : ICommand
	{
		#region Member Varibles
		const string PARAM_SERVER = "SMTPServer";
		string mServer = "";
		const string PARAM_FROM = "FromAddress";
		string mFrom = "";
		const string PARAM_TO = "ToAddressList";
		string mTo = "";
		const string PARAM_SUBJECT = "Subject";
		string mSubject = "";
		const string PARAM_BODY = "Body";
		string mBody = "";
		const string PARAM_ATTACHMENTS = "AttachmentList";
		string mAttachments = "";
		#endregion

		#region ICommand Members

		/// <summary>
		/// Command Name.
		/// </summary>
		public string Name
		{
			get 
			{
				// Returns the runtime type name, so a derived class reports its own name rather
				// than SendMail.
				return GetType().Name;
			}
		}

		public void Clear()
		{
			mServer = "";
			mFrom = "";
			mTo = "";
			mSubject = "";
			mBody = "";
			mAttachments = "";
		}

		public void Execute(ILogWriter writer)
		{
			MailMessage msg = new MailMessage();
			msg.From = mFrom;
			msg.To = mTo;
			// SetParamValue may store null, so subject and body fall back to empty strings, while
			// From and To are passed on unchanged.
			msg.Subject = mSubject==null ? "" : mSubject;
			msg.Body = mBody==null ? "" : mBody;
			// Only an empty string means no attachments; null here would throw. Each part after
			// splitting on ';' becomes one attachment; a blank part, as in "a.txt;", names none.
			if (mAttachments != "")
			{
				string[] files = mAttachments.Split(';');
				foreach(string s in files)
				{
					if (s.Trim().Length > 0)
						msg.Attachments.Add(new MailAttachment(s));
				}
			}
			// SmtpServer is a static setting shared by every send in the process, so it is set
			// right before Send.
			SmtpMail.SmtpServer = mServer;
			SmtpMail.Send(msg);
		}

		public void SetParamValue(string name, string value)
		{
			switch(name)
			{
				case PARAM_SERVER:
					mServer = value;
					break;
				case PARAM_FROM:
					mFrom = value;
					break;
				case PARAM_TO:
					mTo = value;
					break;
				case PARAM_SUBJECT:
					mSubject = value;
					break;
				case PARAM_BODY:
					mBody = value;
					break;
				case PARAM_ATTACHMENTS:
					mAttachments = value;
					break;
				default:
					// Any name outside the six constants is rejected rather than ignored.
					throw new ArgumentOutOfRangeException(name,value,"Parameter not allowed");
			}
		}

		public string Description
		{
			get { return "Send an email using SMTP"; }
		}

		public System.Collections.ICollection ParameterDefs
		{
			get 
			{
				ArrayList list = new ArrayList();
				list.Add(new TextParamDef(PARAM_SERVER, "SMTP Server name"));
				list.Add(new TextParamDef(PARAM_FROM, "Email address to appear in the from field"));
				// The address list goes to the message as one string and is not split here.
				list.Add(new TextParamDef(PARAM_TO,  "semi-colon (;) separated list of email address"));
				list.Add(new TextParamDef(PARAM_SUBJECT, "Subject of the email"));
				list.Add(new TextBlockParamDef(PARAM_BODY, "Body of the email"));
				list.Add(new TextParamDef(PARAM_ATTACHMENTS, "semi-colon (;) separated list of files to attach to the message"));
				return list; 
			}

		}

		#endregion
	}
}
