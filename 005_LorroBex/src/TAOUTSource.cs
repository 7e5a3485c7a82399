/*
 * Drives an analog output from another source's value. PVHSP turns the linked analog source's PV
 * into a percent of Zero..Span, clamped to 0..100. Out maps that percent onto Min..Max and then
 * onto a raw output count, using two calibration counts per mode: ILow and IHigh at 4 and 20 mA,
 * VLow and VHigh at 2 and 10 V. GetFault applies the same count mapping to FaultValue.
 */
namespace LorroBex
{
	using System;
	using ZalroVik;

	public class TAOUTSource : TAnalogSource
	{
		public TAOUTType Type;
		public short ILow;						
        public short IHigh;						
	    public short VLow;						
        public short VHigh;
        private const short ILowCal = 4;	
        private const short IHighCal = 20;		
        private const short VLowCal = 2;		
        private const short VHighCal = 10;			
        public double Min;
		public double Max;
		public double FaultValue;
		public short Status;
		public ESource Source;
		public short CalValue;

		public short Out()
		{
			int Out = 0;

			if(Type == TAOUTType.outCurrent)
			{
				// Example: PV 50 with Min 4 and Max 20 gives I = 12; with ILow 1000 and IHigh 9000
				// the count is 1000 + 8 * 8000 / 16 = 5000. The ushort casts read calibration
				// counts above 32767 as unsigned.
				double I = Min + ((PV * (Max - Min))/100);
				Out = (int)(ILow + ((I - ILowCal)*((ushort)IHigh - (ushort)ILow)/(IHighCal - ILowCal)));
			}
			else
			{
				double V = Min + ((PV * (Max - Min))/100);
				Out = (int)(VLow + ((V - VLowCal)*((ushort)VHigh - (ushort)VLow)/(VHighCal - VLowCal)));
			}
			// Clamped to 0..65000; counts above 32767 come back as negative shorts with the same
			// 16-bit pattern.
			if(Out < 0)
			{
				Out = 0;
			}
			if(Out > 65000)
			{
				Out = 65000;
			}
			return((short)Out);
		}


		public short GetFault()
		{
			int Out = 0;

			if(Type == TAOUTType.outCurrent)
			{
				// FaultValue is taken directly in mA or V, not as a percent through Min..Max.
				double I = FaultValue;
				Out = (int)(ILow + ((I - ILowCal)*((ushort)IHigh - (ushort)ILow)/(IHighCal - ILowCal)));
			}
			else
			{
				double V = FaultValue;
				Out = (int)(VLow + ((V - VLowCal)*((ushort)VHigh - (ushort)VLow)/(VHighCal - VLowCal)));
			}
			if(Out < 0)
			{
				Out = 0;
			}
			if(Out > 65000)
			{
				Out = 65000;
			}
			return((short)Out);
		}

		public TAOUTSource()
		{
			Source = new ESource();
		}

		#region Default

		public void Default()
		{
			base.Default();
			Source.Reset();
			DP = 2;
			Type = TAOUTType.outCurrent;
			Zero = 0;
			Span = 400;
			Min = 4;
			Max = 20;
			Unit = "%";
			FaultValue = 0;
		}
		#endregion Default

		#region Init

		public void Init()
		{
			base.Init();
			DP = 2;
			Status = 0;
		}

		#endregion Init

		public void PVHSP()
		{
			TAnalogSource AIN;
			AIN = (TAnalogSource)TSourceManager.Source(Source);
			// An output linked to itself reads 0 instead of its own value.
			if(Source.CNo == Src.CNo && Source.Type == Src.Type && Source.SNo == Src.SNo)
			{
				PV = 0;
				return;
			}

			if(AIN == null)
			{
				PV = 0;
			}
			else if(Span - Zero == 0)
			{
				if(AIN.PV > Span)
				{
					PV = 100;
				}
				else
				{
					PV = 0;
				}
			}
			else
			{
				PV = 100 * ((AIN.PV - Zero)/(Span - Zero));
			}


			if(PV < 0)
			{
				PV = 0;
			}
			if(PV > 100)
			{
				PV = 100;
			}
			
		}
	}
}
