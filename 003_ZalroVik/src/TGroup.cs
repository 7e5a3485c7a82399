using System;

namespace ZalroVik
{
    /// <summary>
    /// A display group: the channels shown together on one screen, how they are shown, and the
    /// group's batch state. Reload, Redraw and ReRead ask the display to refresh.
    /// </summary>
    public class TGroup
    {
        public string Name;
        public string Description;
        public TGroupItem[] Items;
        public TScreenType Type;
        public int ScreenIndex;
        public int AxisNo;
        public bool History;
        public DateTime Date;
        public int BatchNo;
        public bool BatchActive;
        public bool BatchActiveEx;
        public bool Reload;
        public bool Redraw;
        public bool ReRead;

        public TGroup()
            : this(0)
        {
        }

        public TGroup(int Size)
        {
            Items = new TGroupItem[Size];
            for (int i = 0; i < Size; i++)
                Items[i] = new TGroupItem();
        }

        /// <summary>
        /// Factory settings of group No: a trend screen of the analog inputs of slot No; groups
        /// past the four slots show the math, then the Modbus channels.
        /// </summary>
        public void Default(int No)
        {
            Name = "GROUP-" + (No + 1).ToString();
            Description = "";
            Type = TScreenType.scrTrend;
            ScreenIndex = 0;
            AxisNo = 0;
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = new TGroupItem();
                Items[i].Source.Set(No < 4 ? TSourceType.srcAIN : No == 4 ? TSourceType.srcMATHANALOG : TSourceType.srcMODBUSANALOG,
                    No < 4 ? No : 0, i);
            }
        }

        /// <summary>
        /// Run-time state: live view, nothing to refresh, no batch known yet.
        /// </summary>
        public void Init(int No)
        {
            History = false;
            Date = DateTime.Now;
            BatchActive = false;
            BatchActiveEx = false;
            Reload = false;
            Redraw = false;
            ReRead = false;
        }

        /// <summary>
        /// Takes the batch state of group No from its batch log.
        /// </summary>
        public void CheckBatch(int No)
        {
            TBatch B = new TBatch();
            if (TBatchMan.ReadLastBatch(No, ref B))
            {
                BatchNo = B.No;
                BatchActive = BatchActiveEx = (B.State == TBatchStates.Running);
            }
        }
    }
}
