/*
 * Holds min, max, first and last values, two times, a sample rate and event strings; isNULL starts
 * true.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalroVik
{
	public class TPixel
	{
		public List<string> Events;

		public float Min;

		public float Max;

		public float Last;

		public float First;

		public bool isNULL;

		public long MinTime;

		public long MaxTime;

		public TSampleRate SR;

		public TPixel()
		{
			Min = 0f;
			Max = 0f;
			Last = 0f;
			First = 0f;
			isNULL = true;
			MinTime = 0L;
			MaxTime = 0L;
			SR = TSampleRate.s100ms;
			Events = new List<string>();
		}

		public void Assign(TPixel P)
		{
			Min = P.Min;
			Max = P.Max;
			Last = P.Last;
			First = P.First;
			isNULL = P.isNULL;
			MinTime = P.MinTime;
			MaxTime = P.MaxTime;
			SR = P.SR;
			// Copies the entries into this object's own list rather than sharing P's list.
			Events.Clear();
			for (int i = 0; i < P.Events.Count; i++)
			{
				Events.Add(P.Events[i]);
			}
		}
	}
}
