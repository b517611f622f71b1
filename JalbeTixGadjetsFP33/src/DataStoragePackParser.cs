using System.Collections;

namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Reply to the page read (0xD0): body D0, last, 528 page bytes, X2; last is 1 for the oldest
    /// page of the log. Records are written from byte 0 up and never span pages; free bytes are
    /// 0xFF. An event record is 5 bytes: 0x80|code, then the 32-bit time high byte first. A
    /// measurement record is 2 bytes, the CH concentration high byte first with the high bit
    /// clear.
    /// </summary>
    public class DataStoragePackParser : PackedParser
    {
        public const int PageSize = 528;

        private int startByteToRead = PageSize;

        public DataStoragePackParser(Packed pack) : base(pack)
        {
            if (Body.Count < PageSize + 3)
                throw new InvalidPackedException("Page is cut short");
        }

        /// <summary>
        /// Bytes of the page that hold records, counted from byte 0.
        /// </summary>
        public int StartByteToRead
        {
            get { return startByteToRead; }
            set { startByteToRead = value; }
        }

        public bool IsLast
        {
            get { return Body.Data[1] == 1; }
        }

        /// <summary>
        /// The records of the page, newest first: EventData for events, Packed for measurements.
        /// </summary>
        public ArrayList GetRecords()
        {
            ArrayList records = new ArrayList();
            Packed page = Body.Split(2, PageSize);
            int end = System.Math.Min(startByteToRead, PageSize);
            int i = 0;
            while (i < end && page.Data[i] != 0xFF)
            {
                int size = (page.Data[i] & 0x80) != 0 ? 5 : 2;
                if (i + size > end)
                    break;
                Packed rec = page.Split(i, size);
                records.Add(size == 5 ? new EventData(rec.Data) : rec);
                i += size;
            }
            records.Reverse();
            return records;
        }
    }
}
