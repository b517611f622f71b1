namespace JalbeTix
{
    /// <summary>
    /// Преобразования чисел между ПК и микроконтроллером прибора
    /// </summary>
    public static class PicFloat
    {
        /// <summary>
        /// Two decimal digits as one BCD byte: 59 gives 0x59.
        /// </summary>
        public static byte DateTimePC2PIC(int val)
        {
            return (byte)(((val / 10) % 10) << 4 | (val % 10));
        }

        public static short ToInt16(byte high, byte low)
        {
            return (short)(high << 8 | low);
        }
    }
}
