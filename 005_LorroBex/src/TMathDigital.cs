/*
 * A digital source computed from Equation with MATHEDITOR.ParseResult. The result, truncated to
 * int, goes to SetFaultPVWithErrorMessage, and only afterwards is Fault set from TDevMan.OK. An
 * empty equation gives PV 0 and no fault.
 */
namespace LorroBex
{
	using ZalroVik;

	public class TMathDigital : TDigitalSource
	{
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
		}

		#endregion Init

		#region Constructor

		public TMathDigital()
		{
			Default();
			Init();
		}

		#endregion Constructor

		public void PVHSP()
		{
			double Value;
			if(Equation != "")
			{
				Value = MATHEDITOR.ParseResult(Equation, ref TDevMan.Par, ref TDevMan.OK);
				SetFaultPVWithErrorMessage((int)Value);
				Fault = !TDevMan.OK;
			}
			else
			{
				PV = 0;
				Fault = false;
			}
		}
	}
}
