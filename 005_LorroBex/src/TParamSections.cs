/*
 * Parameter sections for mail, archiving, group batches and user security. TGroups and TSecurity
 * each build six entries and then call Default and Init, so those methods can index every slot.
 * TEMail builds its eight events in its constructor, and TArchive only runs Default. TUser keeps
 * per-operation permissions as bits in one int.
 */
namespace LorroBex
{
	using System;

	using ZalroVik;

	public class TEMail
	{
		public string[] Recipients = new string[4];
        public string ServerName;
        public int PortNo;
		public TOnOff SSL;
        public string Password;
        public string UserName;
		public ESource[] Events = new ESource[8];
        public TOnOff OnNewAlarm;
        public TOnOff OnNewILog;
        public TOnOff OnNewOLog;
        public TOnOff OnNewDLog;

        public TEMail()
		{
			for(int i = 0; i < 8; i ++)
			{
				Events[i] = new ESource();
				// Each event starts with source type -1 rather than a named source type.
				Events[i].Type = (TSourceType)(-1);
			}
        } 

        #region Initialize

		public void Init()
		{
		}

		#endregion Initialize

		#region Defaults

		/// <summary>
		/// No mail: no recipients, an empty server on port 25 without SSL, and no log mailed.
		/// </summary>
		public void Defaults()
		{
			for(int i = 0; i < 4; i ++)
			{
				Recipients[i] = "";
			}
			ServerName = "";
			PortNo = 25;
			SSL = TOnOff.opOFF;
			UserName = "";
			Password = "";
			OnNewAlarm = TOnOff.opOFF;
			OnNewILog = TOnOff.opOFF;
			OnNewOLog = TOnOff.opOFF;
			OnNewDLog = TOnOff.opOFF;
		}
		
		#endregion Defaults

	}
	public class TArchive
	{
		public string BackupPath;
		public TBackupType BackupType;
		public TOnOff Automatic;
		public TBackupPeriod BackupPeriod;
		public DateTime LastBackupDate;


		#region Initialize
		public void Init()
		{
		}
		#endregion Initialize

		#region Reset
		public void Default()
		{
			BackupPath = "";
			BackupType = TBackupType.buSync;
			Automatic = TOnOff.opOFF;
			BackupPeriod = TBackupPeriod.bpOneMonth;
			// The last backup date defaults to the current local time.
			LastBackupDate = DateTime.Now;
		}
		#endregion Reset

		public TArchive()
		{
			Default();
		}
	}
	public class TGroups 
	{
		public TGroup[] Group;
		
		#region Initialize

		public void Init()
		{
			for(int i = 0; i < 6; i ++)
			{
				Group[i].Init(i);
			}
		}

		#endregion Initialize

		#region Default

		public void Default()
		{
			for(int i = 0; i < 6; i ++)
			{
				Group[i].Default(i);
			}
		}

		#endregion Default


		#region Construct

		public TGroups()
		{
			Group = new TGroup[6];
			for(int i = 0; i < 6; i ++)
			{
				Group[i] = new TGroup(6);
			}
			Default();
			Init();
		}

		#endregion Construct

		/// <summary>
		/// Restores each group's BatchActiveEx from its last stored batch, where state 1 means
		/// active. A group whose last batch cannot be read keeps its current flag. One TBatch
		/// instance is reused for all six reads.
		/// </summary>
		public void InitBatches()
		{
			ZalroVik.TBatch Batch = new ZalroVik.TBatch();
			for(int i = 0; i < 6 ;i ++)
			{
				if(ZalroVik.TBatchMan.ReadLastBatch(i, ref Batch))
				{
					
					if(Batch.State == 1)
					{
						Group[i].BatchActiveEx = true;
					}
					else
					{
						Group[i].BatchActiveEx = false;
					}
				}
			}
		}

		/// <summary>
		/// Static, so it works on the global TDevMan.Param.Groups rather than on an instance,
		/// passing each group its index.
		/// </summary>
		public static void CheckBatches()
		{
			for(int i = 0; i < 6; i ++)
			{
				TDevMan.Param.Groups.Group[i].CheckBatch(i);
			}
		}
	}

	public class TUser
	{
		public string Name;
		public string Password;
		public int Access;

		#region Initialize

		public void Init(int i)
		{
		}

		#endregion Initialize

		#region Default

		/// <summary>
		/// User 0 gets the administrator name. The others get a TUtils.Lang name with their
		/// one-based number, so i = 2 gives USER-3, and a two-digit password from the same number.
		/// Every user starts with no access bits.
		/// </summary>
		public void Default(int i)
		{
			if(i == 0)
			{
				Name = "ADMIN";
				Password = "10";
			}
			else
			{
				Name = TUtils.Lang("KULLANICI-" + (i+1).ToString(), "USER-"+ (i + 1).ToString());
				Password = (i+1).ToString("00");
			}
			Access = 0;
		}
		#endregion Default

		#region Constructor

		public TUser()
		{
			this.Name = "";
			this.Password = "";
			this.Access = 0;
		}

		#endregion Constructor

		#region Set Access Level

		/// <summary>
		/// Each operation owns bit (int)O of Access. The bit is cleared first and set again only
		/// for a positive Value, so 0 or a negative value revokes it. Example: O = 3 uses mask 8,
		/// so Access 12 with Value 0 becomes 4.
		/// </summary>
		public void SetAccess(TOperations O ,int Value)
		{
			this.Access = Access &(~( 1 << (int)O ));
			if(Value > 0)
			{
				this.Access = Access | (1 << (int)O);
			}
		}
		#endregion Set Access Leve

		#region Read Access Level

		public int GetAccess(TOperations O)
		{
			if((Access & (1 << (int)O)) > 0)
			{
				return 1;
			}
			return 0;
		}

		#endregion Read Access Level
	}

	public class TSecurity
	{
		public TUser[] User;

		#region Default
		public void Default()
		{


			for(int i = 0; i < 6; i ++)
			{
				User[i].Default(i);
			}
			
		}
		#endregion Default

		#region Initialize
		public void Init()
		{

		}
		#endregion Initialize

		#region Constructor

		public TSecurity()
		{
			User = new TUser[6];
			for(int i =0; i < 6; i ++)
			{
				User[i] = new TUser();
			}
			Default();
			Init();
		}
		#endregion Constructor

		#region AskPassword

		/// <summary>
		/// The answer comes from Password.Ask for the given user index.
		/// </summary>
		public bool AskPassword(int User, TOperations O)
		{
			return(Password.Ask(User));
		}

		#endregion AskPassword
	} 
}
