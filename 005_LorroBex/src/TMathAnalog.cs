/*
 * An analog source computed from a formula. PVHSP evaluates Equation with MATHEDITOR.ParseResult
 * and takes the fault flag from TDevMan.OK. PV gets the result, or Zero on a fault or an empty
 * equation. Its members hide TAINSource's with new, so calls made through a TAINSource reference
 * run the base versions.
 */
namespace LorroBex
{
	using ZalroVik;

	public class TMathAnalog : TAINSource
	{
		#region Constructor

		public TMathAnalog()
		{
			Default();
			Init();
		}

		#endregion Constructor

		#region Default

		public new void Default()
		{
			base.Default();
		}
		#endregion Default

		#region Init

		public new void Init()
		{
			base.Init();
		}

		#endregion Init

		public new void PVHSP()
		{
			double Value;
			if(Equation != "")
			{
				Value = MATHEDITOR.ParseResult(Equation, ref TDevMan.Par, ref TDevMan.OK);
				Fault = !TDevMan.OK;
				if(IsFault())
				{
					PV = Zero;
				}
				else
				{
					PV = Value;
				}
			}
			else
			{
				Fault = false;
				PV = Zero;
			}
		}
	}
}
