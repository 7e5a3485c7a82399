/*
 * A relay that ORs up to five linked sources into PV through SetFaultPVWithErrorMessage, skipping
 * links that do not resolve. The constructor creates the links and PWMSource before Default clears
 * the links and sets PWMPeriod to 1.
 */
namespace LorroBex
{
	using ZalroVik;

	public class TRelaySource : TDigitalSource
	{
		public ESource[] Sources;

		public void Default()
		{
			base.Default();
			for(int i = 0; i < 5; i ++)
			{
				Sources[i].Set((TSourceType)(-1), -1, -1);
			}
			PWMPeriod = 1;
		}

		public void Init()
		{
			base.Init();
		}

		public TRelaySource()
		{
			Sources = new ESource[5];
			for(int i = 0; i < 5; i ++)
			{
				Sources[i] = new ESource();
			}
			PWMSource = new ESource();
			Default();
			Init();
		}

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
