/*
 * Converts raw ADC counts from an analog input channel into a process value. PVHSP picks a
 * converter by input type: thermocouple, RTD, ohm, mV, mA or volt. Each converter sets the fault,
 * overflow and underflow flags and scales Kanal counts against calibration counts such as MV50CR
 * or MA20CR, using gain codes from TDevMan.InptToGain. A linear result may then pass through a
 * custom table or a square-root curve. PVHSP finally adds Shift or, on a fault, substitutes Span
 * or Zero. The Kanal and calibration fields must be filled in before PVHSP runs.
 */
using System;
using ZalroVik;

namespace LorroBex
{
	public class TAINSource : TAnalogSource
	{
		public TAInputType Input;
		public TTCTypes TCLinz;
		public TRTTypes PTLinz;
		public TLineerTypes LineerLinz;
		public double RangeLow;
		public double RangeHigh;
		public TSensorBreak SensorBreak;
		/// <summary>
		/// Calibration counts read by the converters: MV50CR is the count at 50 mV, MA20CR at 20
		/// mA, and V0CR and V10CR at 0 V and 10 V. R390CR and L390CR are the ohm reference counts,
		/// and DEG0CR and AMBCR feed the thermocouple cold-junction math.
		/// </summary>
		public short MV50CR;		
		public short DEG0CR;		
		public short AMBCR;		
		public short MA20CR;
		public short V0CR;
		public short V10CR;
		public short R390CR;
		public short L390CR;
		/// <summary>
		/// Raw channel counts. Kanal1 is the main measurement, Kanal2 is the second ohm lead or the
		/// internal temperature count, and Kanal5 is read by the external cold-junction case.
		/// </summary>
		public short Kanal1;
		public short Kanal2;
		public short Kanal5;
		
		
		public short BKanal1;
		public short BKanal2;
		public short BKanal5;
		
		#region Default

		public void Default()
		{
			base.Default();
			Input = TAInputType.inpTC;
			TCLinz = TTCTypes.tcK;
			PTLinz = TRTTypes.PT_100;
			LineerLinz = TLineerTypes.LINEAR;
			RangeLow = 0;
			RangeHigh = 20;
			Zero = 0;
			Span = 400;
			Shift = 0;
			SensorBreak = TSensorBreak.sbrkHIGH;
			Unit = "";
		}
		#endregion Default

		#region Init

		public void Init()
		{
			base.Init();
			MV50CR = 0;
			DEG0CR = 0;
			AMBCR = 0;
			MA20CR = 0;
			V10CR = 0;
			R390CR = 0;
			L390CR = 0;
			Kanal1 = 0;
			Kanal2 = 0;
			Kanal5 = 0;
			BKanal1 = 0;
			BKanal2 = 0;
			BKanal5 = 0;
		}

		#endregion Init

		#region Constructor

		public TAINSource()
		{
			Default();
			Init();
		}

		#endregion Constructor

		/// <summary>
		/// Asks TDevMan.InptToGain for the gain code that fits the configured input, passing
		/// whichever linearization type applies to it. Any other input type falls back to
		/// thermocouple type 3.
		/// </summary>
		public short FindGain()
		{
			switch(Input)
			{
				case TAInputType.inpTC:
					return TDevMan.InptToGain(Src.SNo, Input, (int)TCLinz, RangeLow, RangeHigh);
				case TAInputType.inpRT:
					return TDevMan.InptToGain(Src.SNo, Input, (int)PTLinz, RangeLow, RangeHigh);
				case TAInputType.inpOHM:
				case TAInputType.inpMV: 
				case TAInputType.inpMA:
				case TAInputType.inpVOLT: 
					return TDevMan.InptToGain(Src.SNo, Input, (int)LineerLinz, RangeLow, RangeHigh);

			}
			return TDevMan.InptToGain(Src.SNo, TAInputType.inpTC, 3, RangeLow, RangeHigh);
		}

		public void PVHSP()
		{
			double Value = 0;
			switch(Input)
			{
				case TAInputType.inpTC:
					Value = TCHSP();
					break;
				case TAInputType.inpRT:
					Value = RTHSP();
					break;
				case TAInputType.inpOHM:
					Value = OHMHSP();
					break;
				case TAInputType.inpMV:
					Value = MVHSP();
					break;
				case TAInputType.inpMA:
					Value = MAHSP();
					break;
				case TAInputType.inpVOLT:
					Value = VOLTHSP();
					break;
			}
			if(Input != TAInputType.inpTC && Input != TAInputType.inpRT)
			{
				// Square-root extraction in engineering units: the value is normalized to 0..1 of
				// Zero..Span, rooted and rescaled. Example with Zero 0 and Span 400: 100 becomes
				// 0.25, its root is 0.5, and the result is 200. A fraction of zero or below gives
				// 0, not Zero.
				if(this.LineerLinz == TLineerTypes.SQUAREROOT)
				{
					double buff = Value;
					buff = (buff - this.Zero)/(this.Span - this.Zero);
					if(buff > 0)
					{
						buff = Math.Sqrt(buff);
						buff = Zero + buff * (Span - Zero);
					}
					else
					{
						buff = 0;
					}
					Value = buff;
				}
			}
			// On a fault, PV is pinned to Span or Zero as SensorBreak chooses, and Shift is not
			// added.
			if(IsFault())
			{
				if(SensorBreak == TSensorBreak.sbrkHIGH)
				{
					PV = Span;
				}
				else
				{
					PV = Zero;
				}
			}
			else
			{
				PV = Value + Shift;
			}			
		}

		/// <summary>
		/// Linear scaling shared by the volt, mA and mV converters. Gain is the code for the
		/// calibration range 0..CalRange and Gain2 the code for the configured range. Factor =
		/// 2^(Gain - Gain2) rescales the calibration count to the configured gain. L and H are the
		/// counts expected at Low and High, and Kanal is mapped linearly from L..H onto Zero..Span.
		/// </summary>
		private double LinHsp(short Kanal, TAInputType Inpt, int Linz, double Low, double High, double Zero, double Span, double CalRange, double CalValue)
		{
			double Value;
			double Value2;
			short Gain;
			short Gain2;
			int Fark;
			double Factor;
			double L, H;
			
			Gain = TDevMan.InptToGain(Src.SNo, Inpt, Linz, 0, CalRange);
			Gain2 = TDevMan.InptToGain(Src.SNo, Inpt, Linz, Low, High);
			
			Fark = Gain - Gain2;
											
			Factor = Math.Pow(2, Fark);
			
			L = CalValue/CalRange*Low*Factor;
			H = CalValue/CalRange*High*Factor;
															
			// A range of one count or less would divide by almost zero, so the result is 0
			// instead. Example with Factor 1, CalRange 20, CalValue 20000, Low 4 and High 20: L =
			// 4000 and H = 20000, so Kanal 12000 gives Zero + 0.5 * (Span - Zero), which is 200
			// for Zero 0 and Span 400.
			if(Math.Abs(L - H) > 1)
			{
				Value = Zero + ((Kanal - L)/(H - L)) * (Span - Zero);
				Value2 = Zero + ((Kanal - L)/(H - L)) * (Span - Zero);
			}
			else
			{
				Value = 0;
				Value2 = 0;
			}



			// Linearization types 2 to 11 select custom table Tables[Linz - 2]. The scaled value
			// becomes a percent of Zero..Span, clamped to 0..100, and the table's Y interpolated
			// at that percent replaces the linear value.
			if(Linz >= 2 && Linz <= 11)
			{
				int Tip = Linz - 2;
				int Nokta = 0;
				double YUZDE = 0;
				int SampleCount = TDevMan.Param.CustomTables.Tables[Tip].SampleCount;
				

				if(Span != Zero)
				{
					YUZDE = 100 * ((Value2 - Zero) /(Span - Zero));
				}
			
				if(YUZDE < 0)
				{
					YUZDE = 0;
				}
				
				if(YUZDE > 100)
				{
					YUZDE = 100;
				}

				int i;
				// Finds the last point in 0..SampleCount whose X is at or below the percent, so X
				// must rise from point to point.
				for (i = 0; i <= SampleCount; i ++)
				{
					if(TDevMan.Param.CustomTables.Tables[Tip].X[i]<=YUZDE)
					{
						Nokta = i;
					}
				}

				// When the last point is the final one, stepping back one keeps Nokta + 1 within
				// SampleCount.
				if (Nokta == SampleCount)
				{
					Nokta--;
				}

				double Y1 = TDevMan.Param.CustomTables.Tables[Tip].Y[Nokta];
				double EKLE = 0;
				double DX = TDevMan.Param.CustomTables.Tables[Tip].X[Nokta+1] - TDevMan.Param.CustomTables.Tables[Tip].X[Nokta];
				// If the two points share the same X, nothing is added and Y1 is returned. Example
				// with the default table (X = Y = 2i): a percent of 37 lands on point 18 (X 36),
				// DX is 2, and EKLE = (38 - 36) * 1 / 2 = 1, giving 37.
				if (DX >0 )
				{
					double DY2 = YUZDE - TDevMan.Param.CustomTables.Tables[Tip].X[Nokta];
					double X1 = TDevMan.Param.CustomTables.Tables[Tip].X[Nokta];
					double X2 = TDevMan.Param.CustomTables.Tables[Tip].X[Nokta+1];
					double Y1_ = TDevMan.Param.CustomTables.Tables[Tip].Y[Nokta];
					double Y2_ = TDevMan.Param.CustomTables.Tables[Tip].Y[Nokta+1];
					EKLE = ((Y2_-Y1_)*DY2/(X2 - X1));
				}

				Value =Y1 + EKLE;
			}
            return(Value);

		}

		/// <summary>
		/// Volt input: the 0 V count is subtracted from both the channel and the 10 V count, so
		/// LinHsp sees a count starting at 0 with V10CR - V0CR counts per 10 V.
		/// </summary>
		private double VOLTHSP()
		{
			Fault = false;
			Ofl = false;
			Ufl = false;            
			return LinHsp((short)(Kanal1 - V0CR), Input, (int)LineerLinz, RangeLow, RangeHigh, Zero, Span, 10.0, (V10CR - V0CR));
		}
		

		/// <summary>
		/// mA input with 20 mA as the calibration range; Fault, Ofl and Ufl are always cleared
		/// here.
		/// </summary>
		private double MAHSP()
		{
			Fault = false;
			Ofl = false;
			Ufl = false;
			return LinHsp(Kanal1, Input, (int)LineerLinz, RangeLow, RangeHigh, Zero, Span, 20, MA20CR);
		}

		/// <summary>
		/// mV input with 50 mV as the calibration range. For a slot whose CC exceeds 3, a count
		/// above 32000 sets Fault; otherwise a count below -32000 does. PVHSP then substitutes the
		/// sensor-break value.
		/// </summary>
		private double MVHSP()
		{
			if(TDevMan.Param.Slot[Src.SNo].CC > 3)
			{
				if(Kanal1 > 32000)
				{
					Fault = true;
				}
				else
				{
					Fault = false;
				}
			}
			else
			{
				if(Kanal1 < -32000)
				{
					Fault = true;
				}
				else
				{
					Fault = false;
				}
			}
			Ofl = false;
			Ufl = false;
			return LinHsp(Kanal1, Input, (int) LineerLinz, RangeLow, RangeHigh, Zero, Span, 50, MV50CR);
		}
		

		/// <summary>
		/// Resistance reading from two lead channels, shared by the ohm and RTD converters. Deger
		/// scales the channel counts by 39000 against the reference counts R390CR and L390CR, each
		/// multiplied by a Factor built from the low three bits of two gain codes. Fraktor is then
		/// a ratio against the constant RT. The CC &gt; 3 branch subtracts twice Kanal2 and twice
		/// L390CR and uses 1048576; the other branch adds them and uses 1024000.
		/// </summary>
		private double OHM(int Linz)
		{
			double Value, Value2;
			double Deger = 0;
			double Fraktor = 0;
			if(TDevMan.Param.Slot[Src.SNo].CC > 3)
			{
				if(Kanal1 > 32000 || Kanal2 > 32000)
				{
					Fault = true;
				}
				else
				{
					Fault = false;
				}

				short Gain = (short)(TDevMan.InptToGain(Src.SNo, TAInputType.inpRT, (int)1, 0, 0) & 0x0007);
				short Gain2 = (short)(TDevMan.InptToGain(Src.SNo, Input, Linz, RangeLow, RangeHigh) & 0x0007);
				int Fark = Gain - Gain2;
												
				double Factor = Math.Pow(2, Fark);
				double R2 = R390CR * Factor;
				double R1 = L390CR * Factor;
				// Deger stays 0 when the scaled reference count is not positive.
				if(R2 > 0)
				{
					Deger = 39000.0 * (Kanal1 - (2 * Kanal2)) / (R2 - (2 * R1));
				}
				double RT = 1048576 * Factor;
				Fraktor = (RT - R2 - ( 2 * R1)) / ( RT - Kanal1 - (2 * Kanal2));
			}
			else
			{
				if(Kanal1 > 32000 || Kanal2 < -32000)
				{
					Fault = true;
				}
				else
				{
					Fault = false;
				}

				short Gain = (short)(TDevMan.InptToGain(Src.SNo, TAInputType.inpRT, (int)1, 0, 0) & 0x0007);
				short Gain2 = (short)(TDevMan.InptToGain(Src.SNo, Input, Linz, RangeLow, RangeHigh) & 0x0007);
				int Fark = Gain - Gain2;
												
				double Factor = Math.Pow(2, Fark);
				double R2 = R390CR * Factor;
				double R1 = L390CR * Factor;
				if(R2 > 0)
				{
					Deger = 39000.0 * (Kanal1 + Kanal2) / (R2 + R1) ;
				}
				double RT = 1024000 * Factor;
				Fraktor = (RT - R2 - R1) / ( RT - Kanal1 - Kanal2);
			}

			Value = Deger * Fraktor;
			Value2 = Deger * Fraktor;
	
			// Ohm input only: Value2 / 100 is placed within RangeLow..RangeHigh, mapped linearly
			// onto Zero..Span, and multiplied by 100 to match the division in OHMHSP. Example:
			// Value2 5000, range 0..100, Zero 0 and Span 400 give 400 * 50 / 100 = 200, which is
			// stored as 20000.
			if((Span != Zero) && (RangeHigh != RangeLow) && Input == TAInputType.inpOHM)
			{
				double Fark1 = Span - Zero;
				double Fark2 = RangeHigh - RangeLow;
				Value = 100 * (Zero + (Fark1 * ((Value2 / 100) - RangeLow)) / (Fark2));
			}

			
			// Same table interpolation as in LinHsp, except that the percent comes from the
			// reading's place in RangeLow..RangeHigh and the Y result is multiplied by 100.
			if(Linz >= 2 && Linz <= 11 && Input == TAInputType.inpOHM)
			{
				int Tip = Linz - 2;
				int Nokta = 0;
				double YUZDE = 0;
				int SampleCount = TDevMan.Param.CustomTables.Tables[Tip].SampleCount;
				if(RangeHigh != RangeLow)
				{
					YUZDE = 100 * ( ((Value2/100) - RangeLow)/(RangeHigh - RangeLow));
				}

				if(YUZDE < 0)
				{
					YUZDE = 0;
				}
				
				if(YUZDE > 100)
				{
					YUZDE = 100;
				}
				
				int i;

				for (i = 0; i <= SampleCount; i ++)
				{
					if(TDevMan.Param.CustomTables.Tables[Tip].X[i] <= YUZDE)
					{
						Nokta = i;
					}
				}

				if (Nokta == SampleCount)
				{
					Nokta--;
				}
				
				double Y1 = TDevMan.Param.CustomTables.Tables[Tip].Y[Nokta];

				double EKLE = 0;
				double DX = TDevMan.Param.CustomTables.Tables[Tip].X[Nokta + 1] - TDevMan.Param.CustomTables.Tables[Tip].X[Nokta];

				if(DX > 0)
				{
					double DY2 = YUZDE - TDevMan.Param.CustomTables.Tables[Tip].X[Nokta];
					double X1 = TDevMan.Param.CustomTables.Tables[Tip].X[Nokta];
					double X2 = TDevMan.Param.CustomTables.Tables[Tip].X[Nokta + 1];
					double Y1_ = TDevMan.Param.CustomTables.Tables[Tip].Y[Nokta];
					double Y2_ = TDevMan.Param.CustomTables.Tables[Tip].Y[Nokta + 1];
					EKLE = ((Y2_ - Y1_) * DY2 / (X2 - X1)); 

				}
				
				
				Value = (Y1 + EKLE)*100;
			}

            return(Value);
		}

		/// <summary>
		/// Divides OHM's result by 100. The RTD path calls OHM directly and gets the unscaled
		/// reading, because both scaling steps in OHM need Input to be inpOHM.
		/// </summary>
		private double OHMHSP()
		{
			Ofl = false;
			Ufl = false;
			return (OHM((int)LineerLinz)/100);
		}
		
		/// <summary>
		/// Thermocouple input. Kanal1 is converted to microvolts against the 50 mV count, and a
		/// cold-junction temperature is chosen by CJType. The TCLinz table then converts the
		/// microvolts plus the cold-junction equivalent into a temperature, setting Ofl or Ufl from
		/// the table's result.
		/// </summary>
		private double TCHSP()
		{
			if(TDevMan.Param.Slot[Src.SNo].CC > 3)
			{
				if(Kanal1 > 32000)
				{
					Fault = true;
				}
				else
				{
					Fault = false;
				}
			}
			else
			{
				if(Kanal1 < -32000)
				{
					Fault = true;
				}
				else
				{
					Fault = false;
				}
			}

			// Gain is the code for fixed thermocouple type 3 over range 0..0, and Gain2 is the
			// code for the configured input. Factor2 = 2^(7 - low three bits of Gain2); for
			// example, bits of 5 give 4.
			short Gain = TDevMan.InptToGain(Src.SNo, TAInputType.inpTC, 3, 0, 0);
			short Gain2 = TDevMan.InptToGain(Src.SNo, Input, (int)TCLinz, RangeLow, RangeHigh);

			int Fark = Gain - Gain2;
  
			double Factor = Math.Pow(2, Fark);
			double Factor2 = Math.Pow(2, 7 - (Gain2 & 0x0007));
			double BIAS = MV50CR * Factor;
			double MICROVOLT;
            double INTTEMPADCNT = 0;
			// The internal temperature count is Kanal2 itself when CC exceeds 3; otherwise Kanal2
			// minus Kanal1 / Factor2, so Kanal1 800 with Factor2 4 removes 200.
			if(TDevMan.Param.Slot[Src.SNo].CC > 3)
			{
				INTTEMPADCNT = Kanal2;
			}
			else
			{
				INTTEMPADCNT = Kanal2 - (Kanal1 / Factor2);
			}
			// Turns the internal temperature count into a value relative to AMBCR for the NTC
			// table and the CC > 3 compensation; when the count equals AMBCR the result is exactly
			// 3000.
			double ADCOHM = 3000 * (INTTEMPADCNT/AMBCR) * (((32000 - AMBCR)/(32000 - INTTEMPADCNT)));
			double COMPENSATION;
			// BIAS is the count for 50000 microvolts, so MICROVOLT = 50000 * Kanal1 / BIAS; for
			// example, BIAS 10000 with Kanal1 2000 gives 10000. When CC exceeds 3, a compensation
			// is subtracted; it is built from DEG0CR and corrected by ADCOHM around 7.5. A BIAS of
			// zero or below yields 50000.
			if(BIAS > 0)
			{
				if(TDevMan.Param.Slot[Src.SNo].CC > 3)
				{
					COMPENSATION = DEG0CR * 50000 / BIAS;
					COMPENSATION = COMPENSATION - 7.5;
					COMPENSATION = COMPENSATION * 23000/(ADCOHM + 20000);
					COMPENSATION = COMPENSATION + 7.5;
					MICROVOLT = 50000*Kanal1/BIAS;
					MICROVOLT = MICROVOLT - COMPENSATION;
				}
				else
				{
					MICROVOLT = 50000*Kanal1/BIAS;
				}
			}
			else
			{
				MICROVOLT = 50000;
			}
			this.MicroVolt = MICROVOLT;

			double KOMSAYI;
			// The zero-degree count as negated microvolts; only the external cold-junction case
			// reads it.
			if(BIAS > 0)
			{
				KOMSAYI = -1 * DEG0CR * 50000.0 / MV50CR;
			}
			else
			{
				KOMSAYI = 50000;
			}
			double CJTemp0;
			double CJTemp2 = 0;
			TCJType CJ = CJType;
			// Slots whose CC exceeds 3 use the internal cold junction even when external is
			// configured.
			if(CJ == TCJType.cjEXTERNAL)                                           
			{
				if(TDevMan.Param.Slot[Src.SNo].CC > 3)
				{
					CJ = TCJType.cjINTERNAL;
				}
			}
			switch(CJ)
			{
				case TCJType.cjNO:
					CJTemp0 = 0;
					break;
				case TCJType.cjCONSTANT:
					CJTemp0 = CJConstantTemp;
					break;
				case TCJType.cjINTERNAL:
					TTables.NTCTable.ToPVNTC(ADCOHM, ref CJTemp2);
					CJTemp0 = CJTemp2;
					break;
				case TCJType.cjEXTERNAL:
					// External cold junction: the temperature that thermocouple table 3 gives for
					// KOMSAYI, plus (AMBCR - Kanal5) * 100 / 3100. For example, a difference of
					// 310 counts adds 10.
					TTables.TCTables[3].ToPV(KOMSAYI, ref CJTemp2);
					int Fark2 = AMBCR - Kanal5;
					CJTemp0 = CJTemp2 + Fark2 * 100.0 / 3100;
					break;
				case TCJType.cjCHANNELCJ:
					// Channel cold junction takes another analog source's CJTemp, while the plain
					// channel case takes another source's PV. A source that does not resolve gives
					// 0.
					TAnalogSource AIN = (TAnalogSource)TSourceManager.Source(CJSource);
					if(AIN == null)
					{
						CJTemp0 = 0;
					}
					else
					{
						CJTemp0 = AIN.CJTemp;
					}
					break;
				case TCJType.cjCHANNEL:
					TSource S = TSourceManager.Source(CJSource);
					if(S == null)
					{
						CJTemp0 = 0;
					}
					else
					{
						CJTemp0 = S.PV;
					}
					break;
				default:
					CJTemp0 = 0;
					break;

			}
			this.CJTemp = CJTemp0;
			// A cold-junction temperature above 95 marks the input faulted, but the conversion
			// below still runs.
			if(CJTemp0 > 95)
			{
				Fault = true;
			}

			double TabloY = 0;
			// Compensation step: CJTemp0 is converted into the table's input units, added to the
			// measured microvolts, and the sum is converted back to a temperature. A ToPV result
			// of -1 sets Ufl, and any other nonzero result sets Ofl.
			TTables.TCTables[(int)TCLinz].ToTable(CJTemp0, ref TabloY);

			CJTemp0 = 0;
			int SonuC = TTables.TCTables[(int)TCLinz].ToPV(MICROVOLT + TabloY, ref CJTemp0);
			Ofl = false;
			Ufl = false;			
			if(SonuC != 0)
			{
				if(SonuC == -1)
				{
					Ufl = true;
				}
				else
				{
					Ofl = true;
				}
			}
			return CJTemp0;
		}

		/// <summary>
		/// RTD input: OHM's unscaled reading goes through the PTLinz table, where -1 sets Ufl and
		/// any other nonzero result sets Ofl. Fault comes from OHM's lead checks.
		/// </summary>
		private double RTHSP()
		{
            double MICROOHM = this.OHM((int)PTLinz);
            int SONUC;

            double CJTemp = 0;
            
            SONUC = TTables.RTTables[(int)PTLinz].ToPV(MICROOHM, ref CJTemp);

			Ofl = false;
			Ufl = false;
			if(SONUC != 0)
			{
				if(SONUC == -1)
				{
					Ufl = true;
				}
				else
				{
					Ofl = true;
				}
			}
			return CJTemp;
		}

	}
}
