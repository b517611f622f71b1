using System;

namespace JalbeTix
{
    /// <summary>
    /// Splits a device reply into its headline (0D 0A type IDH IDL X1, 6 bytes) and its body
    /// (cmd payload... X2, the rest). Each part ends with the XOR of the bytes before it.
    /// </summary>
    public class PackedParser
    {
        public const int HeadlineLength = 6;

        private Packed headline;
        private Packed body;

        /// <summary>
        /// Ответ прибора пуст или короче заголовка и команды с контрольной суммой
        /// </summary>
        public class InvalidPackedException : Exception
        {
            public InvalidPackedException(string message) : base(message)
            {
            }
        }

        public PackedParser(Packed pack)
        {
            if (pack == null || pack.Count < HeadlineLength + 2)
                throw new InvalidPackedException("Invalid packed");
            headline = pack.Split(0, HeadlineLength);
            body = pack.Split(HeadlineLength, pack.Count - HeadlineLength);
        }

        public Packed Headline
        {
            get { return headline; }
        }

        public Packed Body
        {
            get { return body; }
        }
    }
}
