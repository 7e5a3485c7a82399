/*
 * Holds tables of integer points sampled at fixed steps along an axis and converts in both
 * directions by straight-line interpolation. Point i belongs to the axis value Start +
 * i*SampleInt. ToPV and ToPVNTC search the points for a measured value and return the axis value,
 * while ToTable maps an axis value to an interpolated point. All three return -1 below the table,
 * 1 above it and 0 inside it. CreateTables must run before LoadTables, which fills entries of the
 * arrays CreateTables allocates, and some tables are built by scaling others.
 */
namespace LorroBex
{
	class TTable
	{
		public double Start;
		public double SampleInt;
		/// <summary>
		/// Null until a table is loaded, so a conversion on an unloaded table throws.
		/// </summary>
		public int[] Points;

		public TTable()
		{
		}

		public int ToPV(double Value, ref double Result)
		{
			int i;

			// The search stops at the first point not below Value, so ToPV needs ascending points.
			for (i = 0; i < Points.Length; i++)
			{
				if (Value <= Points[i])
					break;
			}
			// i == 0 means Value is at or below the first point, and i == Length means it is above
			// every point. Both cases return the matching end of the axis.
			if (i == 0)
			{
				Result = Start;
				return -1;
			}
			else if (i == Points.Length)
			{
				Result = Start + (Points.Length - 1) * SampleInt;
				return 1;
			}
			// Here Points[i-1] < Value <= Points[i], so the divisor is never zero, even where a
			// table repeats a value. Example with TCTables[1]: Value 596 stops at i = 11
			// (Points[10] = 0, Points[11] = 1192), giving -200 + 10*20 + 596/1192*20 = 10.
			Result = Start + (i - 1) * SampleInt + (Value - Points[i - 1]) / (Points[i] - Points[i - 1]) * SampleInt;
			return 0;
		}

		public int ToPVNTC(double Value, ref double Result)
		{
			int i;

			for (i = 0; i < Points.Length; i++)
			{
				// The same search for descending points: it stops at the first point at or below
				// Value.
				if (Value >= Points[i])
					break;
			}
			if (i == 0)
			{
				Result = Start;
				return -1;
			}
			else if (i == Points.Length)
			{
				Result = Start + (Points.Length - 1) * SampleInt;
				return 1;
			}
			// Here Points[i-1] > Value >= Points[i], so the divisor is negative and nonzero. With
			// NTCTable, Value 3000 stops at i = 16, giving -55 + 15*5 + (3000-3747)/(3000-3747)*5
			// = 25.
			Result = Start + (i - 1) * SampleInt + (Value - Points[i - 1]) / (Points[i] - Points[i - 1]) * SampleInt;
			return 0;
		}

		public int ToTable(double Value, ref double Result)
		{
			double idx;
			int idx0;
			double dec;

			// idx is the fractional position on the axis. For TCTables[1], Value 10 gives (10 +
			// 200)/20 = 10.5, so Result = 0 + 0.5*(1192 - 0) = 596, the inverse of the ToPV
			// example.
			idx = (Value - Start) / SampleInt;
			if (idx < 0)
			{
				Result = Points[0];
				return -1;
			}
			else if (idx >= Points.Length - 1)
			{
				// Any idx at or past the last index returns the final point, which keeps idx0 + 1
				// inside the array below.
				Result = Points[Points.Length - 1];
				return 1;
			}
			idx0 = (int)idx;
			dec = idx - idx0;
			Result = Points[idx0] + dec * (Points[idx0 + 1] - Points[idx0]);
			return 0;
		}
	}

	class TTables
	{
		public static TTable[] TCTables;
		public static TTable[] RTTables;
		public static TTable NTCTable;

		/// <summary>
		/// Dest must already exist. Its points are the source points times Kat, truncated toward
		/// zero by the int cast, so 13851 * 0.5 = 6925.5 becomes 6925. The final point is scaled
		/// like the rest.
		/// </summary>
		public static void FindTimesTable(TTable Dest, TTable Source, double Kat)
		{
			Dest.Start = Source.Start;
			Dest.SampleInt = Source.SampleInt;
			Dest.Points = new int[Source.Points.Length];
			for (int i = 0; i < Source.Points.Length; i++)
			{
				Dest.Points[i] = (int)(Source.Points[i] * Kat);
			}
		}

		public TTables()
		{
		}

		public static void CreateTables()
		{
			// Eleven and ten entries are allocated, and LoadTables assigns every one of them, some
			// through FindTimesTable.
			TCTables = new TTable[11];
			for (int i = 0; i < 11; i++)
				TCTables[i] = new TTable();
			RTTables = new TTable[10];
			for (int i = 0; i < 10; i++)
				RTTables[i] = new TTable();
			NTCTable = new TTable();
			LoadTables();
		}

		public static void LoadTables()
		{
			// TCTables[0] opens with four equal zero points. ToPV still returns Start for any
			// Value up to 0, because its search stops at index 0.
			TCTables[0].SampleInt = 20;
			TCTables[0].Start = -20;
			TCTables[0].Points = new int[] {0,0,0,0,6,17,33,53,78,107,141,178,220,267,317,372,431,494,561,632,707,787,870,
																957,1048,1143,1242,1344,1451,1561,1675,1792,1913,2037,2165,2296,2431,2569,2710,2854,3002,3154,
																3308,3466,3626,3790,3957,4127,4299,4475,4653,4834,5018,5205,5394,5585,5780,5976,6175,6377,6580,
																6786,6995,7205,7417,7632,7848,8066,8286,8508,8731,8956,9182,9410,9639,9868,10099,10331,10563,
																10796,11029,11263,11497,11731,11965,12199,12433,12666,12898,13130,13361,13591,13820,32768};

			 TCTables[1].SampleInt = 20;
			 TCTables[1].Start = -200;
			 TCTables[1].Points = new int[] { -8825,-8273,-7632,-6907,-6107,-5237,-4302,-3306,-2255,-1152,0,1192,2420,3685,
																4985,6319,7685,9081,10503,11951,13421,14912,16420,17945,19484,21036,22600,
																24174,25757,27348,28946,30550,32159,33772,35387,37005,38624,40243,41862,43479,
																45093,46705,48313,49917,51517,53112,54703,56289,57870,59446,61017,62583,64144,32768};

			TCTables[2].SampleInt = 20;
			TCTables[2].Start = -200;
			TCTables[2].Points = new int[] { -7890,-7403,-6821,-6159,-5426,-4633,-3786,-2893,-1961,-995,0,1019,2059,3116,
																4187,5269,6360,7459,8562,9669,10779,11889,13000,14110,15219,16327,17434,18538,19642,
																20745,21848,22952,24057,25164,26276,27393,28516,29647,30788,31939,33102,34279,35470,
																36675,37896,39132,40382,41465,42919,44203,45494,46786,48074,49353,50622,51877,53119,
																54347,55561,56763,57953,59134,60307,61473,62634,63792,64948,32768};

			TCTables[3].SampleInt = 20;
			TCTables[3].Start = -200;
			TCTables[3].Points = new int[] { -5891,-5550,-5141,-4669,-4138,-3554,-2920,-2243,-1527,-778,0,798,1612,2436,
																3267,4096,4920,5735,6540,7340,8138,8940,9747,10561,11382,12209,13040,13874,14713,15554,
																16397,17243,18091,18941,19792,20644,21497,22350,23203,24055,24905,25755,26602,27447,28289,
																29129,29965,30798,31628,32453,33275,34093,34908,35718,36524,37326,38124,38918,39708,40494,
																41276,42053,42826,43595,44359,45119,45873,46623,47367,48105,48838,49565,50286,51000,51708,
																52410,53106,53795,54479,32768};

			TCTables[4].SampleInt = 20;
			TCTables[4].Start = -200;
			TCTables[4].Points = new int[] { -8150,-7560,-6930,-6260,-5530,-4750,-3890,-2980,-2030,-1020,0,1050,2110,3190,4270,
																5370,6470,7590,8710,9830,10950,12070,13190,14310,15440,16560,17680,18800,19920,21040,22160,
																23290,24430,25570,26710,27850,29010,30170,31330,32490,33670,34850,36040,37250,38470,39720,
																40980,42270,43570,44890,46220,47570,48940,50320,51720,53140,32768};
			
			TCTables[10].SampleInt = 20;
			TCTables[10].Start = -200;
			TCTables[10].Points = new int[] { -9488,-8894,-8207,-7433,-6575,-5641,-4636,-3564,-2431,-1242,0,1290,2624,3999,
																5413,6862,8344,9857,11398,12967,14560,16177,17816,19474,21150,22843,24550,26271,
																28002,29743,31492,33247,35007,36769,38534,40299,42064,43828,45590,47350,49108,50864,
																52617,54367,56114,57859,59599,61333,63058,64771,32768};
		 
			TCTables[5].SampleInt = 20;
			TCTables[5].Start = -200;
			TCTables[5].Points = new int[] { -3990,-3766,-3491,-3171,-2808,-2407,-1972,-1509,-1023,-518,0,525,1065,1619,2189,
																2774,3374,3989,4618,5259,5913,6579,7255,7941,8637,9341,10054,10774,11501,12234,12974,13719,
																14469,15225,15984,16748,17515,18286,19059,19835,20613,21393,22175,22958,23742,24527,25312,
																26098,26883,27669,28455,29239,30024,30807,31590,32371,33151,33930,34707,35482,36256,37027,
																37795,38562,39326,40087,40845,41600,42352,43101,43846,44588,45326,46060,46789,47513,32768};
		 
			TCTables[6].SampleInt = 20;
			TCTables[6].Start = -40;
			TCTables[6].Points = new int[] { -188,-100,0,111,232,363,501,647,800,959,1124,1294,1469,1648,1831,2017,2207,
																2401,2597,2796,2997,3201,3408,3616,3827,4040,4255,4471,4690,4910,5133,5357,5583,5812,6041,
																6273,6507,6743,6980,7220,7461,7705,7950,8197,8446,8697,8950,9205,9461,9720,9980,10242,10506,
																10771,11039,11307,11578,11850,12123,12397,12673,12950,13228,13507,13786,14066,14347,14629,
																14911,15193,15475,15758,16040,16323,16605,16887,17169,17451,17732,18012,18292,18571,
																18849,19126,19402,19677,19951,20222,20488,20749,21003,32768};
																
			TCTables[7].SampleInt = 20;
			TCTables[7].Start = -40;
			TCTables[7].Points = new int[] { -194,-103,0,113,235,365,502,646,795,950,1110,1273,1441,1612,1786,1962,2141,
																2323,2507,2692,2880,3069,3259,3451,3645,3840,4036,4233,4432,4632,4833,5035,5239,5443,5649,
																5857,6065,6275,6486,6699,6913,7128,7345,7563,7783,8003,8226,8449,8674,8900,9128,9357,9587,
																9819,10051,10285,10520,10757,10994,11232,11471,11710,11951,12191,12433,12675,12917,13159,
																13402,13644,13887,14130,14373,14615,14857,15099,15341,15582,15822,16062,16301,16539,16777,
																17013,17249,17483,17717,17947,18174,18395,18609,32768};
																
			TCTables[8].SampleInt = 20;
			TCTables[8].Start = -200;
			TCTables[8].Points = new int[] { -5603,-5261,-4865,-4419,-3923,-3379,-2788,-2153,-1475,-757,0,790,1612,2468,
																3358,4279,5228,6206,7209,8237,9288,10362,11458,12574,13709,14862,16032,17219,18422,19641,
																20872,32768};

			TCTables[9].SampleInt = 20;
			TCTables[9].Start = -200;
			TCTables[9].Points = new int[] { -5700,-5320,-4910,-4460,-3950,-3400,-2810,-2180,-1500,-770,0,800,1630,2480,
																3350,4250,5180,6130,7120,8150,9200,10290,11410,12550,13710,14890,16090,17300,18520,19750,
																20990,22240,23500,24780,26080,27400,28740,30100,31480,32880,34300,32768};

			RTTables[1].SampleInt = 20;
			RTTables[1].Start = -200;
			RTTables[1].Points = new int[] { 1852,2710,3554,4388,5211,6026,6833,7633,8427,9216,10000,10779,11554,12324,13090,
																13851,14607,15358,16105,16848,17586,18319,19047,19771,20490,21205,21915,22621,23321,
																24018,24709,25396,26078,26756,27429,28098,28762,29421,30075,30725,31371,32012,32648,
																33279,33906,34528,35146,35759,36367,36971,37570,38165,38755,32768};

			// These copies read RTTables[1], so they must stay after its points are set.
			FindTimesTable(RTTables[0], RTTables[1], 0.5);
			FindTimesTable(RTTables[2], RTTables[1], 5);
			FindTimesTable(RTTables[3], RTTables[1], 10);

			RTTables[4].SampleInt = 20;
			RTTables[4].Start = -60;
			RTTables[4].Points = new int[] { 6950,7910,8930,10000,11130,12300,13530,14820,16170,17590,19090,20670,22310,32768};

			RTTables[9].SampleInt = 5;
			RTTables[9].Start = -50;
			RTTables[9].Points = new int[] { 2086,2142,2199,2255,2312,2368,2424,2481,2537,2594,2650,2707,2763,2820,2876,2933,
																2989,3045,3102,3158,3215,3271,3328,3384,3441,3497,3553,3610,3666,3723,3779,3836,3892,3949,
																4005,4061,4118,4174,4231,4287,4344,4400,4457,4513,4569,4626,4682,32768};

			RTTables[8].SampleInt = 5;
			RTTables[8].Start = -50;
			RTTables[8].Points = new int[] { 1962,2016,2070,2124,2178,2232,2286,2339,2393,2447,2500,2554,2607,2661,2714,2768,
																2821,2875,2928,2982,3035,3089,3142,3196,3249,3303,3356,3410,3463,3517,3570,3624,3677,3730,
																3784,3837,3891,3944,3998,4051,4105,4158,4212,4265,4319,4372,4426,4479,4533,4586,4640,32768};

			// RTTables[5] to [7] likewise depend on RTTables[4] being loaded above.
			FindTimesTable(RTTables[5], RTTables[4], 2);
			FindTimesTable(RTTables[6], RTTables[4], 5);
			FindTimesTable(RTTables[7], RTTables[4], 10);

			// NTCTable's points descend, which suits the search in ToPVNTC; ToPV would return
			// Start for any value up to 288900.
			NTCTable.SampleInt = 5;
			NTCTable.Start = -55;
			NTCTable.Points = new int[] { 288900 , 201030 , 141510 , 100950 , 72780 , 53100 , 39120 , 29121 , 21879 , 16599 ,
																12696 , 9795 , 7617 , 5970 , 4713 , 3747 , 3000 , 2417 , 1959 , 1598 , 1311 , 1081 , 896 ,
																746 , 625 , 526 , 444 , 377 , 322 , 275 , 237 , 32768};
		}
	}
}
