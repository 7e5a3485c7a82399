/*
 * A digital output that ORs up to five linked sources. PVHSP passes 1 to
 * SetFaultPVWithErrorMessage once any resolved source has PV above zero, and 0 otherwise. Default
 * sets every link to type -1 and numbers -1.
 */
namespace LorroBex
{
	using ZalroVik;


	public class TDOUTSource : TDigitalSource
	{
		public ESource[] Sources;


		#region Default

		public void Default()
		{
			base.Default();
			for(int i = 0; i < 5; i ++)
			{
			   Sources[i].Set((TSourceType)(-1), -1, -1);
			}
		}
		#endregion Default

		#region Init

		public void Init()
		{
			base.Init();
		}

		#endregion Init

		#region Constructor

		public TDOUTSource()
		{
			Sources = new ESource[5];
			for(int i = 0; i < 5; i ++)
			{
				Sources[i] = new ESource();
			}
			Default();
			Init();
		}

		#endregion Constructor

		public void PVHSP()
		{
			int E = 0;
			for(int i = 0; i < 5; i ++)
			{
				TSource S;
				S = TSourceManager.Source(this.Sources[i]);
				if(S!=null)
				{
					if(S.PV > 0)
					{
						E = 1;
						break;
					}
				}
			}
			SetFaultPVWithErrorMessage(E);
		}
	}
}
