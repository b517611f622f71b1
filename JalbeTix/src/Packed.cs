/*
 * Holds a byte buffer plus a non-negative delay value and offers byte-level operations on it:
 * resizing, appending, joining, slicing, comparing, bit testing, and an XOR checksum carried in
 * the last byte. Most operations that grow or shrink the buffer go through Redim, which replaces
 * the array with a copy. AddXor appends the checksum that IsValid later verifies.
 */
using System;
using System.IO;

namespace JalbeTix
{
    /// <summary>
    /// Representation of packed data objects and their basic operations.
    /// </summary>
    public class Packed
    {
        public enum CompareVal : int { OK = 1, NO = 0, Bigger = 0, Less = 0};
        
        protected byte[] data;
        private int delay = 1;

        public Packed()
        {
            this.data = new byte[0];
        }

        public Packed(int count)
        {
            this.data = new byte[count];
        }

        /// <summary>
        /// The given array is stored as is, so the caller and this object share it.
        /// </summary>
        public Packed(byte[] val)
        {
            this.data = val;
        }

        public int Count
        {
            get { return this.data.Length; }
            // Resizing keeps the leading bytes: it zero-pads when growing and truncates when
            // shrinking.
            set { this.data = Redim(value); }
        }

        public int Delay 
        {
            get { return this.delay; }
            set 
            {
                // Negative values are ignored, leaving the previous delay in place.
                if (value >= 0)                
                    this.delay = value; 
            }
        }

        public byte[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }


        /// <summary>
        /// Returns OK only when both buffers have the same length and equal bytes. If the other
        /// buffer is shorter, the index exception ends the loop, and the length checks below then
        /// return NO.
        /// </summary>
        public CompareVal Compare(Packed packed)
        {
            int size = this.data.Length;
            for (int i = 0; i < size; i++)
            {
                try
                {
                    if (this.data[i] != packed.Data[i])
                        return CompareVal.NO;
                }
                catch (Exception)
                {
                    break;
                }
            }
            if (packed.Count > this.data.Length)
                return CompareVal.NO;
            if (packed.Count < this.data.Length)
                return CompareVal.NO;

            return CompareVal.OK;
        }

        public override string ToString()
        {
            int size = this.data.Length;
            string result = "";

            // Each byte is written as its decimal text with no separator, so {1, 23} gives "123".
            for (int ix = 0; ix < size; ix++)
                result = result.Insert(result.Length, Convert.ToString(data[ix]));

            return result;
        }

        public int ToInt()
        {
            // Parses the ToString digits, so {1, 23} gives 123.
            return Convert.ToInt32(ToString());
        }

        /// <summary>
        /// Read data object from the file
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <returns>Null if failed</returns>
        public static Packed FromFile(string path)
        {
            if (!File.Exists(path))
                return null;

            using (Stream fs = File.OpenRead(path))
            {
                Packed packed = new Packed((int)fs.Length);
                // A single Read may return fewer bytes than requested, in which case null is
                // returned.
                int count = fs.Read(packed.Data, 0, (int)fs.Length);

                if (count == fs.Length)
                    return packed;
                else
                    return null;
            }
        }

        public void AddByte(byte val)
        {
            this.data = this.Redim(this.data.Length + 1);
            this.data[this.data.Length-1] = val;
        }

        public Packed Concatenate(Packed p2)
        {
            Packed result = new Packed(this.Count + p2.Count);
            // The average-like value is rounded by Convert.ToInt16. For example, delays 2 and 2
            // give 4/1.5 = 2.67, which becomes 3.
            result.Delay = Convert.ToInt16((this.delay + p2.Delay) / 1.5);
            System.Array.Copy(this.Data, 0, result.Data, 0, this.Count);

            for (int i = this.Count; i < p2.Count + this.Count; i++)
                result.Data[i] = p2.Data[i - this.Count];

            return result;
        }

        protected byte[] Redim(int size)
        {
            byte[] result = new byte[size];
            System.Array.Copy(this.data, 0, result, 0, Math.Min(data.Length,size));

            return result;
        }

        public Packed Split(int start, int lenght)
        {

            // A negative length or an out-of-range slice returns an empty Packed instead of
            // throwing.
            try
            {
                byte[] val = new byte[lenght];
                System.Array.Copy(this.data, start, val, 0, lenght);
                return new Packed(val);
            }
            catch
            {
                return new Packed(new byte[0]);
            }
        }

        public bool BitCheck(int id, byte bitInByte)
        {
            // Bit 0 is the least significant bit, so bit 3 uses mask 8.
            byte mask = (byte)(1 << bitInByte);
            return ((this.data[id] & mask) == mask);          
        }

        public bool IsValid
        {
            get
            {
                int size = this.Data.Length;
                if (size < 2)
                    return false;
                byte count = 0;
                // XORs every byte except the last and expects the result in the last byte. For
                // example, {1, 2, 3} is valid because 1^2 = 3.
                for (int i = 0; i < size-1; i++)
                    count ^= Data[i];
                if (count == Data[size-1])
                    return true;
                else
                    return false;
            }
        }

        public static byte CalculateXOR(Packed pack)
        {
            int size = pack.Count;
            // Buffers shorter than two bytes yield 0.
            if (size < 2)
                return 0;
            byte count = 0;
            // All bytes are included here, unlike in IsValid, because the checksum has not been
            // appended yet.
            for (int i = 0; i < size; i++)
                count ^= pack.Data[i];
            return count;

        }

        public byte AddXor()
        {
            // After appending, IsValid holds for buffers that had at least two bytes. A one-byte
            // buffer gets 0 appended, which fails IsValid unless that byte is 0.
            byte count = CalculateXOR(this);
            this.data = this.Redim(this.data.Length + 1);
            this.data[this.data.Length - 1] = count;
            return count;
        }

    }
}
