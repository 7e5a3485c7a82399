/*
 * Holds ten custom linearization tables of X and Y points in fixed arrays of 51 doubles. The
 * analog input code picks a table by index and interpolates Y at a percentage on X. CustomTableArr
 * creates every table in its constructor, and its Default gives each one a straight line and a
 * numbered name.
 */
namespace LorroBex
{
	public class CustomTable_CONSTANTS
	{
		public const int MAX_TABLE_COUNT = 10;
		public const int MAX_STEP = 50;
		public const string Table_PATH = "";

	}

	public class CustomTable
	{
		public string TableName;
		public int SampleCount;
		/// <summary>
		/// Sized MAX_STEP + 1, so indices 0 to 50 are valid; readers index up to SampleCount, which
		/// must therefore not exceed 50.
		/// </summary>
		public double[] X = new double[CustomTable_CONSTANTS.MAX_STEP + 1];
		public double[] Y = new double[CustomTable_CONSTANTS.MAX_STEP + 1];

		public CustomTable()
		{
		}

		public void Init()
		{
		}

		public  void Default()
		{
			TableName = "Table Name";
			SampleCount  = 20;
			for(int i = 0; i < X.GetLength(0); i ++)
			{
				// Gives X = Y = 2i, so the points run 0, 2, ... 100: a one-to-one line from 0 to
				// 100 percent.
				X[i] = (100 * i) / 50;
				Y[i] = (100 * i) / 50;
			}
		}
	}

	public class CustomTableArr
	{
		public CustomTable[] Tables = new CustomTable[CustomTable_CONSTANTS.MAX_TABLE_COUNT];
		
		#region Initialize

		public CustomTableArr()
		{
			for(int i= 0 ; i < CustomTable_CONSTANTS.MAX_TABLE_COUNT; i ++)
			{
				Tables[i] = new CustomTable();
			}
		}

        public void Init()
		{
			for(int i = 0; i < CustomTable_CONSTANTS.MAX_TABLE_COUNT; i ++)
			{
				Tables[i].Init();
			}
		}

		#endregion Initialize

		#region Default

		public void Default()
		{
			for(int i = 0; i < CustomTable_CONSTANTS.MAX_TABLE_COUNT; i ++)
			{
				Tables[i].Default();
				// Overwrites the name Default just set, giving TABLE-1 through TABLE-10.
				Tables[i].TableName = "TABLE-" + (i + 1).ToString();
			}
		}
		#endregion Default
	}
}
