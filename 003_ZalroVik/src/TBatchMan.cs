namespace ZalroVik
{
    /// <summary>
    /// Static holder for the batch logs, one file per display group (BATCH_0 to BATCH_5). The last
    /// record of a group's file is its current or most recent batch.
    /// </summary>
    public class TBatchMan
    {
        public const int MAX_GROUP = 6;
        public static TGenericFile<TBatch>[] Files = new TGenericFile<TBatch>[0];

        public static void Init()
        {
            Files = new TGenericFile<TBatch>[MAX_GROUP];
            for (int i = 0; i < MAX_GROUP; i++)
            {
                Files[i] = new TGenericFile<TBatch>();
                Files[i].FileName = TUtils.ArchivePath() + "BATCH_" + i.ToString();
                Files[i].MAX_RECORD_COUNT = 10000;
                Files[i].Init();
            }
        }

        /// <summary>
        /// Reads the newest batch of group Grp into B; false when the group has none.
        /// </summary>
        public static bool ReadLastBatch(int Grp, ref TBatch B)
        {
            if (Grp < 0 || Grp >= Files.Length || Files[Grp].Count() == 0)
                return false;
            TBatch[] Last = new TBatch[] { new TBatch() };
            Files[Grp].Read(Last, 0, 1, true);
            if (Last[0].Valid != 1)
                return false;
            B.Copy(Last[0]);
            return true;
        }

        /// <summary>
        /// Marks batch No of group Grp as stopped now and stores it back in place.
        /// </summary>
        public static bool StopBatch(int Grp, int No, ref TBatch B)
        {
            B.State = TBatchStates.Stopped;
            B.EndDate = System.DateTime.Now.ToOADate();
            B.No = No;
            B.Valid = 1;
            return Files[Grp].Update(ref B, No, false);
        }
    }
}
