/*
 * Turns an analog input's fault state into a digital value. PVHSP copies the input's Fault, Ofl,
 * Ufl and Com flags, takes an error value from ErrorPV, finds the fault message, then sets PV
 * through SetFaultPVWithErrorMessage.
 */
namespace LorroBex
{
	using ZalroVik;

	public class TAINFaultSource : TDigitalSource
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

		public TAINFaultSource()
		{
			Default();
			Init();
		}

		#endregion Constructor


		public void PVHSP(TAINSource S)
		{
			Fault = S.Fault;
			Ofl = S.Ofl;
			Ufl = S.Ufl;
            Com = S.Com;
            int E = ErrorPV();
            FindFaultMessage();
            SetFaultPVWithErrorMessage(E);
		}
	}
}
