/*
 * A digital source that is on during a time window inside each repeating period. StartTick finds
 * the start of the current minute, hour, day, week, month or custom period. PVHSP sets PV to 1
 * while the given time lies from StartInSecond up to, but not including, EndInSecond seconds after
 * that start.
 */
namespace LorroBex
{
	using System;
	using ZalroVik;

	public class TRealTimeSource : TDigitalSource
	{
		public TRealTimePeriod Period;                                                                  
		public long CustomPeriod;
		public long StartInSecond;                                                                      
		public long EndInSecond;                                                                        
		
		#region Default

		public void Default()
		{
			base.Default();
			Period = TRealTimePeriod.rtcDay;                                                            
			StartInSecond = 0;                                                                          
			EndInSecond = 5;                                                                            
			CustomPeriod = 60;                                                                          
		}
		#endregion Default

		#region Init

		public void Init()
		{
			base.Init();
		}

		#endregion Init

		#region Constructor

		public TRealTimeSource()
		{
			Default();
			Init();
		}

		#endregion Constructor

		private long StartTick(DateTime Date)
		{
			switch(Period)
			{
				case TRealTimePeriod.rtcMinute:
					return new DateTime(Date.Year,Date.Month, Date.Day, Date.Hour, Date.Minute, 0).Ticks;	
				case TRealTimePeriod.rtcHour :
					return new DateTime(Date.Year,Date.Month, Date.Day, Date.Hour, 0, 0).Ticks;
				case TRealTimePeriod.rtcDay:
					return new DateTime(Date.Year,Date.Month, Date.Day).Ticks;
				case TRealTimePeriod.rtcWeek :
                    // Weeks begin on Monday: the days to go back are (DayOfWeek - 1 + 7) % 7, so
                    // Sunday (0) goes back 6 days and Monday goes back 0.
                    DateTime START_OF_WEEK = Date.Date.AddDays(-1 * (((int)Date.DayOfWeek - 1 + 7) % 7));
					return START_OF_WEEK.Ticks;
				case TRealTimePeriod.rtcMonth :
					return new DateTime(Date.Year,Date.Month, 1).Ticks;
				case TRealTimePeriod.rtcCustom :
					// Custom periods align to multiples of CustomPeriod seconds counted from tick
					// 0, at 10,000,000 ticks per second. A CustomPeriod of 0 makes the modulo
					// throw DivideByZeroException.
					return Date.Ticks - Date.Ticks % (CustomPeriod * 10000000);
				default :
					return 0;
			}
		}

		public void PVHSP(DateTime Date)
		{
			long StartTime;
			long StartPoint, EndPoint;
		
			StartTime = StartTick(Date);
			StartPoint = StartTime + StartInSecond*10000000;
			EndPoint = StartTime + EndInSecond*10000000;

			// With the defaults (day period, 0 to 5), PV is 1 from midnight up to 00:00:05. An
			// unknown period starts at tick 0, so for current dates PV stays 0.
			if( (Date.Ticks >= StartPoint) && (Date.Ticks < EndPoint) )
			{
				PV = 1;
			}
			else
			{
				PV = 0;
			}
		}

		
	}
}
