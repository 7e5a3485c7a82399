using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroVik;
namespace LorroBex
{
	/// <summary>
	/// Time zone function:
	/// 
	/// It's using class TIME_ZONE_INFORMATION which contains the message below:
	/// 
	/// typedef struct _TIME_ZONE_INFORMATION { 
	///	   LONG Bias; 
	///	   WCHAR StandardName[32]; 
	///	   SYSTEMTIME StandardDate; 
	///	   LONG StandardBias; 
	///	   WCHAR DaylightName[32]; 
	///	   SYSTEMTIME DaylightDate; 
	///	   LONG DaylightBias; 
	///	} TIME_ZONE_INFORMATION, *PTIME_ZONE_INFORMATION, *LPTIME_ZONE_INFORMATION; 
	/// 
	/// 
	/// StandardBias 
	/// 0 always
	/// 
	/// Bias  
	/// 
	/// The current bias value was determined during the standard time portion of the year. 
	/// Typically, the standard time of the time zone does not change. The Bias value, 
	/// however, can change depending on what time of the year you call it. 
	/// For example, in the time zone that is six hours west of UTC, Bias returns 360 during the standard time portion of the year.
	///
	/// During the daylight saving time portion of the year, 
	/// Bias returns 300 because the original standard time value is being translated to the new current time.
	/// 
	/// StandardDate/Daylight Date of type SYSTEMTIME 
	/// 
	/// Specifies a SYSTEMTIME structure that contains a date and local time when the transition from daylight saving time to standard time occurs on this operating system.
	/// If this date is not specified, the wMonth member in the SYSTEMTIME structure must be zero. 
	/// If this date is specified, the DaylightDate value in the TIME_ZONE_INFORMATION structure must also be specified. 
	/// Otherwise, the system assumes the time zone data is invalid and no changes will be applied.
	/// 
	/// To select the correct day in the month, set the wYear member to zero, the wHour and wMinute members to the transition time, 
	/// the wDayOfWeek member to the appropriate weekday, and the wDay member to indicate the occurrence of the day of the week within the month (first through fifth).
	/// 
	/// Using this notation, specify the 2:00a.m. on the first Sunday 
	/// in April as follows: wHour = 2, wMonth = 4, wDayOfWeek = 0, wDay = 1. 
	/// 
	/// Specify 2:00a.m. on the last Thursday in October
	/// as follows: wHour = 2, wMonth = 10, wDayOfWeek = 4, wDay = 5.
	/// </summary>
	public class TIMEZONE : Form
	{
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.MainMenu mainMenu1;
		private KeyTextButton textBias;
		private Label lblHour1;
		private Button comSave;
		private Label lblBias;
		private Button comClose;
		private KeyTextButton textDLSBias;
		private Label lblDLSBias;
		private Label lblHour2;
		private Label lblStandardTime;
		private Label lblDLSTime;
		private KeyTextButton keyStdMonth;
		private Label lblMonth;
		private KeyTextButton keyStdWeekDay;
		private Label lblDayOfWeek;
		private KeyTextButton keyStdOccurance;
		private KeyTextButton keyStdHour;
		private Label lblHour;
		private KeyTextButton keyStdMinute;
		private Label lblMinute;
		private KeyTextButton keyDLSMinute;
		private KeyTextButton keyDLSHour;
		private KeyTextButton keyDLSOccurance;
		private KeyTextButton keyDLSWeekDay;
		private KeyTextButton keyDLSMonth;
		
		/**
		 * Do not edit this function
		 * */ 
		public TIMEZONE()
		{
			InitializeComponent();
		}
		
		public void loadLanguageandKeyboard()
		{
			Text = TUtils.Lang("ZAMAN DİLİMİ AYARLARI", "TIME ZONE SETTINGS");
			/* Main page Label */
			lblBias.Text = TUtils.Lang("Standart Ofset", "Standart Ofset");
			
			/** Text box - keypad defining  **/
			textBias.KType = 0;
			textBias.DP = 1;
			textBias.MinValue = 0;
			textBias.MaxValue = 24;
			
			lblHour1.Text = TUtils.Lang("saat", "hour");
			
			/** Text box - keypad defining  **/
			lblDLSBias.Text = TUtils.Lang("Gün Işığı Ofseti", "Daylight Saving Offset");
			textDLSBias.KType = 0;
			textDLSBias.DP = 1;
			textDLSBias.MinValue = 0;
			textDLSBias.MaxValue = 1;
			lblHour2.Text = TUtils.Lang("saat", "hour");
			
			lblStandardTime.Text = TUtils.Lang("Standart Zaman Geçişi","Standart Time Transition");
			lblDLSTime.Text = TUtils.Lang("Gün Işığı Tasarruf Geçişi","Day Light Saving Transition");

			/** Text box - keypad defining  **/
			lblMonth.Text = TUtils.Lang("Ay", "Month");
	
			keyStdMonth.KType = 3;
			keyStdMonth.Options.Clear();
			keyStdMonth.Options.Add(TUtils.Lang("OFF","OFF"));
			keyStdMonth.Options.Add(TUtils.Lang("OCAK","JANUARY"));
			keyStdMonth.Options.Add(TUtils.Lang("SUBAT","FEBRUARY"));
			keyStdMonth.Options.Add(TUtils.Lang("MART","MARCH"));
			keyStdMonth.Options.Add(TUtils.Lang("NISAN","APRIL"));
			keyStdMonth.Options.Add(TUtils.Lang("MAYIS","MAY"));
			keyStdMonth.Options.Add(TUtils.Lang("HAZİRAN","JUNE"));
			keyStdMonth.Options.Add(TUtils.Lang("TEMMUZ","JULY"));
			keyStdMonth.Options.Add(TUtils.Lang("AĞUSTOS","AUGUST"));
			keyStdMonth.Options.Add(TUtils.Lang("EYLÜL","SEPTEMBER"));
			keyStdMonth.Options.Add(TUtils.Lang("EKİM","OCTOBER"));
			keyStdMonth.Options.Add(TUtils.Lang("KASIM","NOVEMBER"));
			keyStdMonth.Options.Add(TUtils.Lang("ARALIK","DECEMBER"));
			keyDLSMonth.KType = 3;
			keyDLSMonth.Options.Clear();
			keyDLSMonth.Options.Add(TUtils.Lang("OFF","OFF"));
			keyDLSMonth.Options.Add(TUtils.Lang("OCAK","JANUARY"));
			keyDLSMonth.Options.Add(TUtils.Lang("SUBAT","FEBRUARY"));
			keyDLSMonth.Options.Add(TUtils.Lang("MART","MARCH"));
			keyDLSMonth.Options.Add(TUtils.Lang("NISAN","APRIL"));
			keyDLSMonth.Options.Add(TUtils.Lang("MAYIS","MAY"));
			keyDLSMonth.Options.Add(TUtils.Lang("HAZİRAN","JUNE"));
			keyDLSMonth.Options.Add(TUtils.Lang("TEMMUZ","JULY"));
			keyDLSMonth.Options.Add(TUtils.Lang("AĞUSTOS","AUGUST"));
			keyDLSMonth.Options.Add(TUtils.Lang("EYLÜL","SEPTEMBER"));
			keyDLSMonth.Options.Add(TUtils.Lang("EKİM","OCTOBER"));
			keyDLSMonth.Options.Add(TUtils.Lang("KASIM","NOVEMBER"));
			keyDLSMonth.Options.Add(TUtils.Lang("ARALIK","DECEMBER"));
			lblDayOfWeek.Text = TUtils.Lang("Gün", "Day");
			
			keyStdWeekDay.KType = 3;
			keyStdWeekDay.Options.Clear();
			keyStdWeekDay.Options.Add(TUtils.Lang("OFF","OFF"));
			keyStdWeekDay.Options.Add(TUtils.Lang("PAZAR","SUNDAY"));
			keyStdWeekDay.Options.Add(TUtils.Lang("PAZARTESİ","MONDAY"));
			keyStdWeekDay.Options.Add(TUtils.Lang("SALI","TEUSDAY"));
			keyStdWeekDay.Options.Add(TUtils.Lang("ÇARŞAMBA","WENDSDAY"));
			keyStdWeekDay.Options.Add(TUtils.Lang("PERŞEMBE","THUSDAY"));
			keyStdWeekDay.Options.Add(TUtils.Lang("CUMA","FRIDAY"));
			keyStdWeekDay.Options.Add(TUtils.Lang("CUMARTESİ","SATURDAY"));
			keyDLSWeekDay.KType = 3;
			keyDLSWeekDay.Options.Clear();
			keyDLSWeekDay.Options.Add(TUtils.Lang("OFF","OFF"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("PAZAR","SUNDAY"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("PAZARTESİ","MONDAY"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("SALI","TEUSDAY"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("ÇARŞAMBA","WENDSDAY"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("PERŞEMBE","THUSDAY"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("CUMA","FRIDAY"));
			keyDLSWeekDay.Options.Add(TUtils.Lang("CUMARTESİ","SATURDAY"));

			keyStdOccurance.KType = 3;
			keyStdOccurance.Options.Clear();
			keyStdOccurance.Options.Add(TUtils.Lang("1.","1."));
			keyStdOccurance.Options.Add(TUtils.Lang("2.","2."));
			keyStdOccurance.Options.Add(TUtils.Lang("3.","3."));
			keyStdOccurance.Options.Add(TUtils.Lang("4.","4."));
			keyStdOccurance.Options.Add(TUtils.Lang("SON","LAST"));

			keyDLSOccurance.KType = 3;
			keyDLSOccurance.Options.Clear();
			keyDLSOccurance.Options.Add(TUtils.Lang("1.","1."));
			keyDLSOccurance.Options.Add(TUtils.Lang("2.","2."));
			keyDLSOccurance.Options.Add(TUtils.Lang("3.","3."));
			keyDLSOccurance.Options.Add(TUtils.Lang("4.","4."));
			keyDLSOccurance.Options.Add(TUtils.Lang("SON","LAST"));

			/** Text box - keypad defining  **/
			lblHour.Text = TUtils.Lang("Saat", "Hour");
			keyStdHour.KType = 0;
			keyStdHour.DP = 0;
			keyStdHour.MinValue = 0;
			keyStdHour.MaxValue = 23;
			keyDLSHour.KType = 0;
			keyDLSHour.DP = 0;
			keyDLSHour.MinValue = 0;
			keyDLSHour.MaxValue = 23;

			/** Text box - keypad defining  **/
			lblMinute.Text = TUtils.Lang("Dakika", "Minute");
			keyStdMinute.KType = 0;
			keyStdMinute.DP = 0;
			keyStdMinute.MinValue = 0;
			keyStdMinute.MaxValue = 59;
			keyDLSMinute.KType = 0;
			keyDLSMinute.DP = 0;
			keyDLSMinute.MinValue = 0;
			keyDLSMinute.MaxValue = 59;
			
			comSave.Text = TUtils.Lang("Kaydet","Save");
			comClose.Text = TUtils.Lang("Kapat","Close");
		}
		
		// Load 
		private void loadData()
		{
			TimeMan.TIME_ZONE_INFORMATION tz = new TimeMan.TIME_ZONE_INFORMATION();
			TimeMan.GetTimeZoneInformation(ref tz);
			textBias.NumValue = (-1) * tz.bias / 60.0;
			textDLSBias.NumValue = (-1) * tz.daylightBias / 60.0;
			keyStdMonth.Value = tz.standardDate.wMonth;
			keyStdOccurance.Value = Math.Max(0, tz.standardDate.wDay - 1);
			keyStdWeekDay.Value = tz.standardDate.wDayOfWeek + 1;
			keyStdHour.NumValue = tz.standardDate.wHour;
			keyStdMinute.NumValue = tz.standardDate.wMinute;
			keyDLSMonth.Value = tz.daylightDate.wMonth;
			keyDLSOccurance.Value = Math.Max(0, tz.daylightDate.wDay - 1);
			keyDLSWeekDay.Value = tz.daylightDate.wDayOfWeek + 1;
			keyDLSHour.NumValue = tz.daylightDate.wHour;
			keyDLSMinute.NumValue = tz.daylightDate.wMinute;
		}
		
		/**
		 * Time Zone default parameter:
		 * 
		 * Time Zone default is GMT+3 and no Daylight saving transition
		 * 
		 * 
		 * @return The time zone information
		 * */ 
		public static TimeMan.TIME_ZONE_INFORMATION getDefault()
		{
			TimeMan.TIME_ZONE_INFORMATION tz = new TimeMan.TIME_ZONE_INFORMATION();
			tz.bias = -1 * 3 * 60;
			tz.daylightBias = -1 * 1 * 60;
			
			tz.standardDate.wMonth = 0;
			tz.standardDate.wDay = 0;
			tz.standardDate.wDayOfWeek = 0;
			tz.standardDate.wHour = 0;
			tz.standardDate.wMinute = 0;
			tz.standardDate.wSecond = 0;
			tz.standardDate.wMilliseconds = 0;
			
			tz.daylightDate.wMonth = 0;
			tz.daylightDate.wDay = 0;
			tz.daylightDate.wDayOfWeek = 0;
			tz.daylightDate.wHour = 0;
			tz.daylightDate.wMinute = 0;
			tz.daylightDate.wSecond = 0;
			tz.daylightDate.wMilliseconds = 0;

			tz.standardBias = 0;
			
			tz.daylightName = "Quarerix Daylight";
			tz.standardName = "Quarerix Standard";
			
			return tz;
		}
		
		/**
		 * Function used to check and enforce the current system time
		 * 
		 * @return void
		 * */ 
		public static void checkDefault()
		{
			TimeMan.TIME_ZONE_INFORMATION tz = new TimeMan.TIME_ZONE_INFORMATION();
			TimeMan.GetTimeZoneInformation(ref tz);
			
			if (tz.standardName == null || !tz.standardName.StartsWith("Quarerix"))
			{
				TimeMan.TIME_ZONE_INFORMATION ctz = TIMEZONE.getDefault();
				TimeMan.SetTimeZoneInformation(ref ctz);
				TUtils.SaveReg();
			}
		}
		
		private void saveData()
		{
			TimeMan.TIME_ZONE_INFORMATION tz = new TimeMan.TIME_ZONE_INFORMATION();
			// Reset the month up front 
			if(keyDLSMonth.Value == 0 || keyStdMonth.Value == 0)
			{
				keyDLSMonth.Value = 0;
				keyStdMonth.Value = 0;
			}
			
			tz.bias = (int)((-1) * textBias.NumValue * 60);
			tz.daylightBias = (int)((-1) * textDLSBias.NumValue * 60);
			
			tz.standardDate.wMonth = (short)keyStdMonth.Value;
			tz.standardDate.wDay = (short)(keyStdOccurance.Value + 1);
			tz.standardDate.wDayOfWeek = (short)Math.Max(0, keyStdWeekDay.Value - 1);
			tz.standardDate.wHour = (short)keyStdHour.NumValue;
			tz.standardDate.wMinute = (short)keyStdMinute.NumValue;
			tz.standardDate.wSecond = 0;
			tz.standardDate.wMilliseconds = 0;
			
			tz.daylightDate.wMonth = (short)keyDLSMonth.Value;
			tz.daylightDate.wDay = (short)(keyDLSOccurance.Value + 1);
			tz.daylightDate.wDayOfWeek = (short)Math.Max(0, keyDLSWeekDay.Value - 1);
			tz.daylightDate.wHour = (short)keyDLSHour.NumValue;
			tz.daylightDate.wMinute = (short)keyDLSMinute.NumValue;
			tz.daylightDate.wSecond = 0;
			tz.daylightDate.wMilliseconds = 0;

			tz.standardBias = 0;
			
			tz.daylightName = "Quarerix Daylight";
			tz.standardName = "Quarerix Standard";
			
			bool ret = TimeMan.SetTimeZoneInformation(ref tz);
			
			if(ret)
			{
				TUtils.Message(TUtils.Lang("Zaman Dilimi başarıyla değiştirildi", "Time Zone successfully changed"));
			}
			else
			{
				TUtils.Message(TUtils.Lang("Zaman Dilimi değiştirilemedi", "Time Zone changing failed"));
			}
		}

		private void TIMEZONE_Load(object sender, System.EventArgs e)
		{
			loadLanguageandKeyboard();
			loadData();
			checkDefault();
		}
		
		private void updateView()
		{
		
		}

		private void keyStdMonth_SelectionEvent(object sender, System.EventArgs e)
		{
			updateView();
		}
		
		private void comSave_Click(object sender, System.EventArgs e)
		{
			if(TUtils.Approval(TUtils.Lang("Zaman Dilimi değişikliği cihazın kapanıp açılmasını gerektirir. Onaylıyor musunuz?","Changing Timezome configuration requires your device to restart. Do you approve?")))
			{
				saveData();
				TUtils.SaveReg();
				System.Threading.Thread.Sleep(5000);
				TUtils.Reboot();
			}
		}

		private void comClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.textBias = new ZalroVik.KeyTextButton();
			this.lblHour1 = new System.Windows.Forms.Label();
			this.comSave = new System.Windows.Forms.Button();
			this.lblBias = new System.Windows.Forms.Label();
			this.comClose = new System.Windows.Forms.Button();
			this.textDLSBias = new ZalroVik.KeyTextButton();
			this.lblDLSBias = new System.Windows.Forms.Label();
			this.lblHour2 = new System.Windows.Forms.Label();
			this.lblStandardTime = new System.Windows.Forms.Label();
			this.lblDLSTime = new System.Windows.Forms.Label();
			this.keyStdMonth = new ZalroVik.KeyTextButton();
			this.lblMonth = new System.Windows.Forms.Label();
			this.keyStdWeekDay = new ZalroVik.KeyTextButton();
			this.lblDayOfWeek = new System.Windows.Forms.Label();
			this.keyStdOccurance = new ZalroVik.KeyTextButton();
			this.keyStdHour = new ZalroVik.KeyTextButton();
			this.lblHour = new System.Windows.Forms.Label();
			this.keyStdMinute = new ZalroVik.KeyTextButton();
			this.lblMinute = new System.Windows.Forms.Label();
			this.keyDLSMinute = new ZalroVik.KeyTextButton();
			this.keyDLSHour = new ZalroVik.KeyTextButton();
			this.keyDLSOccurance = new ZalroVik.KeyTextButton();
			this.keyDLSWeekDay = new ZalroVik.KeyTextButton();
			this.keyDLSMonth = new ZalroVik.KeyTextButton();
			this.SuspendLayout();
			// 
			// textBias
			// 
			this.textBias.DP = 0;
			this.textBias.KType = 1;
			this.textBias.Location = new System.Drawing.Point(197, 13);
			this.textBias.MaxLen = 30;
			this.textBias.MaxValue = 0F;
			this.textBias.MinValue = 0F;
			this.textBias.Name = "textBias";
			this.textBias.Size = new System.Drawing.Size(152, 28);
			this.textBias.TabIndex = 202;
			// 
			// lblHour1
			// 
			this.lblHour1.Location = new System.Drawing.Point(355, 21);
			this.lblHour1.Name = "lblHour1";
			this.lblHour1.Size = new System.Drawing.Size(69, 20);
			this.lblHour1.Text = "hour";
			// 
			// comSave
			// 
			this.comSave.Location = new System.Drawing.Point(339, 401);
			this.comSave.Name = "comSave";
			this.comSave.Size = new System.Drawing.Size(121, 30);
			this.comSave.TabIndex = 201;
			this.comSave.Text = "Save";
			this.comSave.Click += new System.EventHandler(this.comSave_Click);
			// 
			// lblBias
			// 
			this.lblBias.Location = new System.Drawing.Point(15, 18);
			this.lblBias.Name = "lblBias";
			this.lblBias.Size = new System.Drawing.Size(135, 20);
			this.lblBias.Text = "Standard Offset";
			// 
			// comClose
			// 
			this.comClose.Location = new System.Drawing.Point(479, 401);
			this.comClose.Name = "comClose";
			this.comClose.Size = new System.Drawing.Size(121, 30);
			this.comClose.TabIndex = 200;
			this.comClose.Text = "Close";
			this.comClose.Click += new System.EventHandler(this.comClose_Click);
			// 
			// textDLSBias
			// 
			this.textDLSBias.DP = 0;
			this.textDLSBias.KType = 1;
			this.textDLSBias.Location = new System.Drawing.Point(197, 48);
			this.textDLSBias.MaxLen = 30;
			this.textDLSBias.MaxValue = 0F;
			this.textDLSBias.MinValue = 0F;
			this.textDLSBias.Name = "textDLSBias";
			this.textDLSBias.Size = new System.Drawing.Size(152, 28);
			this.textDLSBias.TabIndex = 209;
			// 
			// lblDLSBias
			// 
			this.lblDLSBias.Location = new System.Drawing.Point(15, 53);
			this.lblDLSBias.Name = "lblDLSBias";
			this.lblDLSBias.Size = new System.Drawing.Size(160, 20);
			this.lblDLSBias.Text = "Daylight Saving Offset";
			// 
			// lblHour2
			// 
			this.lblHour2.Location = new System.Drawing.Point(355, 56);
			this.lblHour2.Name = "lblHour2";
			this.lblHour2.Size = new System.Drawing.Size(69, 20);
			this.lblHour2.Text = "hour";
			// 
			// lblStandardTime
			// 
			this.lblStandardTime.Location = new System.Drawing.Point(197, 135);
			this.lblStandardTime.Name = "lblStandardTime";
			this.lblStandardTime.Size = new System.Drawing.Size(168, 20);
			this.lblStandardTime.Text = "Standard Time Transition";
			// 
			// lblDLSTime
			// 
			this.lblDLSTime.Location = new System.Drawing.Point(411, 135);
			this.lblDLSTime.Name = "lblDLSTime";
			this.lblDLSTime.Size = new System.Drawing.Size(204, 20);
			this.lblDLSTime.Text = "Day Light Saving Transition";
			// 
			// keyStdMonth
			// 
			this.keyStdMonth.DP = 0;
			this.keyStdMonth.KType = 1;
			this.keyStdMonth.Location = new System.Drawing.Point(197, 158);
			this.keyStdMonth.MaxLen = 30;
			this.keyStdMonth.MaxValue = 0F;
			this.keyStdMonth.MinValue = 0F;
			this.keyStdMonth.Name = "keyStdMonth";
			this.keyStdMonth.Size = new System.Drawing.Size(152, 28);
			this.keyStdMonth.TabIndex = 218;
			this.keyStdMonth.SelectionEvent += new System.EventHandler(this.keyStdMonth_SelectionEvent);
			// 
			// lblMonth
			// 
			this.lblMonth.Location = new System.Drawing.Point(15, 163);
			this.lblMonth.Name = "lblMonth";
			this.lblMonth.Size = new System.Drawing.Size(135, 20);
			this.lblMonth.Text = "Month";
			// 
			// keyStdWeekDay
			// 
			this.keyStdWeekDay.DP = 0;
			this.keyStdWeekDay.KType = 1;
			this.keyStdWeekDay.Location = new System.Drawing.Point(197, 226);
			this.keyStdWeekDay.MaxLen = 30;
			this.keyStdWeekDay.MaxValue = 0F;
			this.keyStdWeekDay.MinValue = 0F;
			this.keyStdWeekDay.Name = "keyStdWeekDay";
			this.keyStdWeekDay.Size = new System.Drawing.Size(152, 28);
			this.keyStdWeekDay.TabIndex = 221;
			// 
			// lblDayOfWeek
			// 
			this.lblDayOfWeek.Location = new System.Drawing.Point(15, 197);
			this.lblDayOfWeek.Name = "lblDayOfWeek";
			this.lblDayOfWeek.Size = new System.Drawing.Size(135, 20);
			this.lblDayOfWeek.Text = "Day";
			// 
			// keyStdOccurance
			// 
			this.keyStdOccurance.DP = 0;
			this.keyStdOccurance.KType = 1;
			this.keyStdOccurance.Location = new System.Drawing.Point(197, 192);
			this.keyStdOccurance.MaxLen = 30;
			this.keyStdOccurance.MaxValue = 0F;
			this.keyStdOccurance.MinValue = 0F;
			this.keyStdOccurance.Name = "keyStdOccurance";
			this.keyStdOccurance.Size = new System.Drawing.Size(152, 28);
			this.keyStdOccurance.TabIndex = 224;
			// 
			// keyStdHour
			// 
			this.keyStdHour.DP = 0;
			this.keyStdHour.KType = 1;
			this.keyStdHour.Location = new System.Drawing.Point(197, 260);
			this.keyStdHour.MaxLen = 30;
			this.keyStdHour.MaxValue = 0F;
			this.keyStdHour.MinValue = 0F;
			this.keyStdHour.Name = "keyStdHour";
			this.keyStdHour.Size = new System.Drawing.Size(152, 28);
			this.keyStdHour.TabIndex = 227;
			// 
			// lblHour
			// 
			this.lblHour.Location = new System.Drawing.Point(15, 265);
			this.lblHour.Name = "lblHour";
			this.lblHour.Size = new System.Drawing.Size(135, 20);
			this.lblHour.Text = "Hour";
			// 
			// keyStdMinute
			// 
			this.keyStdMinute.DP = 0;
			this.keyStdMinute.KType = 1;
			this.keyStdMinute.Location = new System.Drawing.Point(197, 294);
			this.keyStdMinute.MaxLen = 30;
			this.keyStdMinute.MaxValue = 0F;
			this.keyStdMinute.MinValue = 0F;
			this.keyStdMinute.Name = "keyStdMinute";
			this.keyStdMinute.Size = new System.Drawing.Size(152, 28);
			this.keyStdMinute.TabIndex = 230;
			// 
			// lblMinute
			// 
			this.lblMinute.Location = new System.Drawing.Point(15, 299);
			this.lblMinute.Name = "lblMinute";
			this.lblMinute.Size = new System.Drawing.Size(135, 20);
			this.lblMinute.Text = "Minute";
			// 
			// keyDLSMinute
			// 
			this.keyDLSMinute.DP = 0;
			this.keyDLSMinute.KType = 1;
			this.keyDLSMinute.Location = new System.Drawing.Point(411, 293);
			this.keyDLSMinute.MaxLen = 30;
			this.keyDLSMinute.MaxValue = 0F;
			this.keyDLSMinute.MinValue = 0F;
			this.keyDLSMinute.Name = "keyDLSMinute";
			this.keyDLSMinute.Size = new System.Drawing.Size(152, 28);
			this.keyDLSMinute.TabIndex = 236;
			// 
			// keyDLSHour
			// 
			this.keyDLSHour.DP = 0;
			this.keyDLSHour.KType = 1;
			this.keyDLSHour.Location = new System.Drawing.Point(411, 259);
			this.keyDLSHour.MaxLen = 30;
			this.keyDLSHour.MaxValue = 0F;
			this.keyDLSHour.MinValue = 0F;
			this.keyDLSHour.Name = "keyDLSHour";
			this.keyDLSHour.Size = new System.Drawing.Size(152, 28);
			this.keyDLSHour.TabIndex = 235;
			// 
			// keyDLSOccurance
			// 
			this.keyDLSOccurance.DP = 0;
			this.keyDLSOccurance.KType = 1;
			this.keyDLSOccurance.Location = new System.Drawing.Point(411, 191);
			this.keyDLSOccurance.MaxLen = 30;
			this.keyDLSOccurance.MaxValue = 0F;
			this.keyDLSOccurance.MinValue = 0F;
			this.keyDLSOccurance.Name = "keyDLSOccurance";
			this.keyDLSOccurance.Size = new System.Drawing.Size(152, 28);
			this.keyDLSOccurance.TabIndex = 234;
			// 
			// keyDLSWeekDay
			// 
			this.keyDLSWeekDay.DP = 0;
			this.keyDLSWeekDay.KType = 1;
			this.keyDLSWeekDay.Location = new System.Drawing.Point(411, 225);
			this.keyDLSWeekDay.MaxLen = 30;
			this.keyDLSWeekDay.MaxValue = 0F;
			this.keyDLSWeekDay.MinValue = 0F;
			this.keyDLSWeekDay.Name = "keyDLSWeekDay";
			this.keyDLSWeekDay.Size = new System.Drawing.Size(152, 28);
			this.keyDLSWeekDay.TabIndex = 233;
			// 
			// keyDLSMonth
			// 
			this.keyDLSMonth.DP = 0;
			this.keyDLSMonth.KType = 1;
			this.keyDLSMonth.Location = new System.Drawing.Point(411, 157);
			this.keyDLSMonth.MaxLen = 30;
			this.keyDLSMonth.MaxValue = 0F;
			this.keyDLSMonth.MinValue = 0F;
			this.keyDLSMonth.Name = "keyDLSMonth";
			this.keyDLSMonth.Size = new System.Drawing.Size(152, 28);
			this.keyDLSMonth.TabIndex = 232;
			this.keyDLSMonth.SelectionEvent += new System.EventHandler(this.keyStdMonth_SelectionEvent);
			// 
			// TIMEZONE
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.ControlBox = false;
			this.Controls.Add(this.keyDLSMinute);
			this.Controls.Add(this.keyDLSHour);
			this.Controls.Add(this.keyDLSOccurance);
			this.Controls.Add(this.keyDLSWeekDay);
			this.Controls.Add(this.keyDLSMonth);
			this.Controls.Add(this.keyStdMinute);
			this.Controls.Add(this.lblMinute);
			this.Controls.Add(this.keyStdHour);
			this.Controls.Add(this.lblHour);
			this.Controls.Add(this.keyStdOccurance);
			this.Controls.Add(this.keyStdWeekDay);
			this.Controls.Add(this.lblDayOfWeek);
			this.Controls.Add(this.keyStdMonth);
			this.Controls.Add(this.lblMonth);
			this.Controls.Add(this.lblDLSTime);
			this.Controls.Add(this.lblStandardTime);
			this.Controls.Add(this.lblHour2);
			this.Controls.Add(this.textDLSBias);
			this.Controls.Add(this.lblDLSBias);
			this.Controls.Add(this.textBias);
			this.Controls.Add(this.lblHour1);
			this.Controls.Add(this.comSave);
			this.Controls.Add(this.lblBias);
			this.Controls.Add(this.comClose);
			this.Name = "TIMEZONE";
			this.Text = "TIMEZONE";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.TIMEZONE_Load);
			this.ResumeLayout(false);
		}
		
		#endregion
	}
}
