/*
 * Turns log records, alarms and changes of up to eight watched sources into timestamped lines,
 * then mails them in batches from a background thread. Init starts that thread and hooks the four
 * record handlers. CheckSources has to be called repeatedly from elsewhere, since it reports only
 * changes since its previous call. Every producer goes through Add, which appends to ABuffer under
 * bufferlocker. The writer moves pending lines into WBuffer under the same lock and sends them
 * outside it, so Add never waits on SMTP.
 */
using System;
using ZalroVik;

namespace LorroBex
{
	internal class TEMailSender
	{
		public static System.Threading.Thread Writer;
		/// <summary>
		/// Guards ABuffer and its copy into WBuffer. In this class only the writer thread touches
		/// WBuffer.
		/// </summary>
		public static object bufferlocker = new object();
		public static System.Threading.AutoResetEvent BufferFull =
			new System.Threading.AutoResetEvent(false);
		public static System.Collections.Generic.List<string> ABuffer =
			new System.Collections.Generic.List<string>();
		public static System.Collections.Generic.List<string> WBuffer =
			new System.Collections.Generic.List<string>();

		/// <summary>
		/// Last seen on/off state per entry of Email.Events. All start false, so a source that is
		/// already on is reported on the first CheckSources pass.
		/// </summary>
		static bool[] OldValues = new bool[8];

		public static void Init()
		{
			Writer = new System.Threading.Thread(BufferWriter);
			Writer.IsBackground = true;
			Writer.Start();

			TOLogMan.Filer.OnNewRecord += NewOLogEvent;
			TILogMan.Filer.OnNewRecord += NewILogEvent;
			TAlarms.Filer.OnNewRecord += NewAlarmEvent;
			TDINLogs.Filer.OnNewRecord += NewDLogEvent;
		}

		public static void CheckSources()
		{
			TEMail Email;

			Email = TDevMan.Param.EMail;
			for (int i = 0; i < 8; i++)
			{
				if (TSourceManager.IsSourceExists(Email.Events[i]))
				{
					TSource Source;
					TDigitalSource Dig;
					bool v;

					Source = TSourceManager.Source(Email.Events[i]);
					// A process value above zero counts as on. A line is added only when this
					// differs from OldValues[i], so each transition is reported once.
					v = TSourceManager.Source(Email.Events[i]).GetPV() > 0;
					if (OldValues[i] != v && Source != null)
					{
						// This cast also runs for alarm sources, so every source reached here must
						// be castable to TDigitalSource or it throws.
						Dig = (TDigitalSource)Source;

						// The test is on the exact type, so a subclass of TAlarmSource takes the
						// plain branch without set and process values.
						if (Source.GetType() != typeof(TAlarmSource))
							Add(Dig.Name + " " + Dig.GetPVString());
						else
						{
							TAlarmSource Alm;

							Alm = (TAlarmSource)Source;
							Add(Dig.Name + " " + Dig.GetPVString() + ", Set Value : " +
									Alm.Set.ToString("0.00") + ", Process Value : " +
									Alm.FilteredPV.ToString("0.00"));
						}
						OldValues[i] = v;
					}
				}
			}
		}

		public static void NewOLogEvent(ref TOLog t)
		{
			TEMail Email;

			Email = TDevMan.Param.EMail;
			if (Email.OnNewOLog == TOnOff.opON)
				Add(t.ToString());
			TDevMan.ScreenSaverCounter = 0;
		}

		public static void NewILogEvent(ref TILog t)
		{
			TEMail Email;

			Email = TDevMan.Param.EMail;
			if (Email.OnNewILog == TOnOff.opON)
				Add(t.ToString());
			TDevMan.ScreenSaverCounter = 0;
		}

		public static void NewDLogEvent(ref TAlarm t)
		{
			TEMail Email;

			Email = TDevMan.Param.EMail;
			if (Email.OnNewDLog == TOnOff.opON)
				Add(t.ToString());
			TDevMan.ScreenSaverCounter = 0;
		}

		public static void NewAlarmEvent(ref ZalroVik.TAlarm t)
		{
			TSource Src;
			TEMail Email;

			// If no source matches the record's type, SNo and CNo, no line is queued, but the
			// counter and the NewAlarm flag below are still set.
			Src = TSourceManager.Source(new ESource((TSourceType)t.Type, t.SNo, t.CNo));
			Email = TDevMan.Param.EMail;
			if (Email.OnNewAlarm == TOnOff.opON && Src != null)
			{
				if (Src.GetType() != typeof(TAlarmSource))
				{
					TDigitalSource Src1;

					Src1 = (TDigitalSource)Src;
					Add(Src1.Name + " " + Src1.GetPVString());
				}
				else
				{
					TAlarmSource Src1;

					Src1 = (TAlarmSource)Src;
					Add(Src1.Name + "   " + Src1.GetPVString() + "  , Set Value : " +
							Src1.Set.ToString("0.00") + "  , Process Value : " +
							Src1.FilteredPV.ToString("0.00"));
				}
			}
			TDevMan.ScreenSaverCounter = 0;
			TScreen.NewAlarm = true;
		}

		public static bool Add(string Message)
		{
			lock (bufferlocker)
			{
				ABuffer.Add(DateTime.Now.ToString() + " " + Message);
				// The eleventh pending line wakes the writer early; fewer lines wait for the 15
				// second timeout.
				if (ABuffer.Count > 10)
					BufferFull.Set();
			}
			return true;
		}

		private static void BufferWriter()
		{
			while (true)
			{
				// Returns on a signal or after 15000 ms; the auto-reset event clears itself, so
				// several Set calls before this wait give one wakeup.
				BufferFull.WaitOne(15000, false);
				lock (bufferlocker)
				{
					WBuffer.Clear();
					for (int i = 0; i < ABuffer.Count; i++)
						WBuffer.Add(ABuffer[i]);
					ABuffer.Clear();
				}

				if (WBuffer.Count > 0)
				{
					TEMail Email;
					EASendMail.SmtpMail Msg;
					EASendMail.SmtpClient Client;

					Email = TDevMan.Param.EMail;
					Client = new EASendMail.SmtpClient();
					EASendMail.AddressCollection To = new EASendMail.AddressCollection();
					// Only the first four recipient slots are read and empty ones are skipped.
					// With none left the batch is dropped, because WBuffer is cleared on the next
					// pass.
					for (int i = 0; i < 4; i++)
					{
						if (Email.Recipients[i] != "")
							To.Add(Email.Recipients[i]);
					}
					if (To.Count > 0)
					{
						EASendMail.SmtpServer Server = new EASendMail.SmtpServer(Email.ServerName,
																				Email.PortNo);
						Server.User = Email.UserName;
						Server.Password = Email.Password;
						if (Email.SSL == TOnOff.opON)
							Server.ConnectType = EASendMail.SmtpConnectType.ConnectDirectSSL;
						else
							Server.ConnectType = EASendMail.SmtpConnectType.ConnectNormal;

						try
						{
							// The mail is built here, so a refused licence is logged like any
							// other send failure.
							Msg = new EASendMail.SmtpMail("YOUR-EASENDMAIL-LICENSE-CODE");
							Msg.From = Email.UserName;
							Msg.To = To;
							Msg.Subject = "QUARERIX E-PR-110 " + TDevMan.Param.DeviceTag + WBuffer[WBuffer.Count - 1];
							Msg.HtmlBody = TSourceManager.SaveAsHtml("", WBuffer).ToString();
							Client.SendMail(Server, Msg);
						}
						catch (Exception Ex)
						{
							// A failed send is logged as an ILog record and the batch is not
							// requeued, so those lines are lost.
							TILog Temp = new TILog();

							Temp.Date = DateTime.Now.ToOADate();
							Temp.Def = Ex.Message + TUtils.Lang("E-Mail Hatası", "E-Mail Error");
							TILogMan.AddILog(ref Temp);
						}
					}
				}
			}
		}
	}
}
