/*
 * A digital input source with a count, a count buffer and a last logged state; Init resets both
 * counts to -1.
 */
namespace LorroBex
{
	using ZalroVik;

	public class TDINSource : TDigitalSource
	{
		public int Count;
		public int CountBuffer;
		public bool LastLogState;

		#region Default

		public void Default()
		{
			base.Default();
		}
		#endregion Default

		#region Init

		public void Init()
		{
			base.Init();
			Count = -1;
			CountBuffer= -1;
			LastLogState = false;
		}

		#endregion Init

      
	}
}
