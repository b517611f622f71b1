/*
 * Decodes one packed event record from a byte array passed to the Packed base. The low seven bits
 * of the first byte give the event code and its Russian description. Bytes 1 to 4 form a
 * big-endian 32-bit word whose bit fields hold seconds, minutes, hours, day, month and a year
 * offset from 2000. Every property decodes again on each read and caches nothing. Time throws when
 * the fields do not form a valid date, and TestTime runs the same decode but reports that failure
 * as false.
 */
using System;

namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Класс для декодирования события
    /// </summary>
    public class EventData : JalbeTix.Packed
    {
        /// <summary>
        /// The constructor only forwards the bytes to Packed, so later reads see whatever that base
        /// class keeps.
        /// </summary>
        public EventData(byte[] data) : base(data)
        {
             
        }
        /// <summary>
        /// Преобразует биты даты и времени в объект типа DateTime
        /// </summary>
        private DateTime ConvertDateTime()
        {
            // Data[1] fills bits 24 to 31 and Data[4] fills bits 0 to 7, so the bytes 0x12, 0x34,
            // 0x56, 0x78 give 0x12345678. Each byte is shifted as an int and then cast to UInt32,
            // which keeps the bit pattern, so a set high bit in Data[1] still lands at bit 31.
            UInt32 Date = (UInt32)(this.Data[1] << 24) + (UInt32)(this.Data[2] << 16) + (UInt32)(this.Data[3] << 8) + (UInt32)this.Data[4]; // Формирование 32 битного числа из 4 байт

            // From low to high bits the fields are seconds 0 to 5, minutes 6 to 11, hours 12 to
            // 16, day 17 to 21, month 22 to 25 and year 26 to 31. These widths allow values such
            // as 63 seconds or month 0, which are left for DateTime to reject.
            int sec = TimeBitsDecoder(Date, 5, 0); // Декодирование секунд
            int min = TimeBitsDecoder(Date, 11, 6);  // Декодирование минут
            int hr = TimeBitsDecoder(Date, 16, 12);   // Декодирование часов
            int day = TimeBitsDecoder(Date, 21, 17);  // Декодирование дня
            int month = TimeBitsDecoder(Date, 25, 22); // Декодирование месяца
            // The year field is six bits wide, so only the years 2000 to 2063 can be encoded.
            int year = TimeBitsDecoder(Date, 31, 26) + 2000; // Декодирование года

            // Out-of-range parts, such as month 13 or day 31 in a 30-day month, make this
            // constructor throw ArgumentOutOfRangeException, and the exception reaches callers of
            // Time.
            return new DateTime(year, month, day, hr, min, sec);
        }
        /// <summary>
        /// осуществляет попытку декодирования даты
        /// </summary>
        public bool TestTime()
        {
            // The bare catch turns any exception from the decode into false, so a caller can check
            // a record before reading Time without try/catch of its own.
            try
            {
                ConvertDateTime();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The date is rebuilt on every access, and an invalid record throws here.
        /// </summary>
        public DateTime Time
        {
            get
            {
                return ConvertDateTime();
            }
        }
        /// <summary>
        /// Код события в виде byte
        /// </summary>
        public byte DescriptionCod
        {
            get
            {
                // Masking with 0x7F drops bit 7, so the bytes 0x85 and 0x05 both give code 5.
                return (byte)(this.data[0] & 0x7F);
            }
        }
        /// <summary>
        /// Описание события, декодированное по младшим семи битам события
        /// </summary>
        public string Description
        {
            get
            {
                // This uses the same mask as DescriptionCod, so the text always matches that code.
                // The codes 25 to 31, 55 and 60 to 127 have no case and fall to the default text.
                switch (this.data[0] & 0x7F)
                {
                    case 0: { return "прибор включен"; }
                    case 1: { return "прибор выключен"; }
                    case 2: { return "аккумуляторная батарея разряжена"; }
                    case 3: { return "прибор выключен по причине разряда аккумуляторной батареи"; }
                    case 4: { return "начало заряда аккумуляторной батареи"; }
                    case 5: { return "окончание заряда аккумуляторной батареи"; }
                    case 6: { return "заряд аккумуляторной батареи прерван"; }
                    case 7: { return "инфракрасный порт включен"; }
                    case 8: { return "инфракрасный порт выключен"; }
                    case 9: { return "вход в режим считывания \"данных накопления\""; }
                    case 10: { return "выход из режима считывания \"данных накопления\""; }
                    case 11: { return "термокаталитический датчик выключен по причине превышения порога 2"; }
                    case 12: { return "термокаталитический датчик выключен по причине недопустимого значения аналогового сигнала"; }
                    case 13: { return "недопустимое значение аналогового сигнала датчика кислорода"; }
                    case 14: { return "недопустимое значение аналогового сигнала датчика CO"; }
                    case 15: { return "недопустимое значение аналогового сигнала датчика температуры"; }
                    case 16: { return "недопустимый температурный режим (-)"; }
                    case 17: { return "недопустимый температурный режим (+)"; }
                    case 18: { return "недопустимый режим насоса"; }
                    case 19: { return "вход в режим настройки"; }
                    case 20: { return "выход из режима настройки"; }
                    case 21: { return "вход в режим \"ТЕСТ\""; }
                    case 22: { return "выход из режима \"ТЕСТ\""; }
                    case 23: { return "изменение времени"; }
                    case 24: { return "прибор выключен по причине низкого напряжения стабилизированного источника питания"; }
                    case 32: { return "выбор измеряемого газа – метан"; }
                    case 33: { return "выбор измеряемого газа – пропан"; }
                    case 34: { return "настройка на воздух по метану"; }
                    case 35: { return "настройка на воздух по пропану"; }
                    case 36: { return "настройка на малую смесь по кислороду"; }
                    case 37: { return "настройка на воздух по монооксиду углерода"; }
                    case 38: { return "настройка на газовую смесь по метану"; }
                    case 39: { return "настройка на газовую смесь по пропану"; }
                    case 40: { return "настройка на большую смесь по кислороду"; }
                    case 41: { return "настройка на газовую смесь по монооксиду углерода"; }
                    case 42: { return "изменение значения концентрации газовой смеси по метану"; }
                    case 43: { return "изменение значения концентрации газовой смеси по пропану"; }
                    case 44: { return "изменение значения концентрации малой газовой смеси по кислороду"; }
                    case 45: { return "изменение значения концентрации газовой смеси по монооксиду углерода"; }
                    case 46: { return "изменение значения порога 1 по метану"; }
                    case 47: { return "изменение значения порога 1 по пропану"; }
                    case 48: { return "изменение значения концентрации большой газовой смеси по кислороду"; }
                    case 49: { return "изменение значения порога 1 по монооксиду углерода"; }
                    case 50: { return "изменение значения порога 2 по метану"; }
                    case 51: { return "изменение значения порога 2 по пропану"; }
                    case 52: { return "изменение значения верхнего порога по кислороду"; }
                    case 53: { return "изменение значения порога 2 по монооксиду углерода"; }
                    case 54: { return "изменение значения нижнего порога по кислороду"; }
                    case 56: { return "подстройка нуля по метану"; }
                    case 57: { return "подстройка нуля по пропану"; }
                    case 58: { return "подстройка 20,9 %  по кислороду"; }
                    case 59: { return "подстройка нуля по монооксиду углерода"; }

                    default: { return "неизвестный код события"; }
                }
            }
        }

        /// <summary>
        /// Декодирует биты
        /// </summary>
        private int TimeBitsDecoder(UInt32 data, int startBit, int endBit)
        {
            // For hours, startBit 16 and endBit 12 give a BitLength of 5, and the word is shifted
            // right by 12 so that the field starts at bit 0.
            int BitLength = startBit - endBit + 1;
            UInt32 shiftData = data >> endBit;
            // Shifting the all-ones value right by 32 - 5 = 27 leaves 0x1F. For a Date of
            // 0x0000C000, the shift gives 0xC, and 0xC & 0x1F gives 12 hours.
            UInt32 mask = System.UInt32.MaxValue >> (32 - BitLength);
            return Convert.ToInt32(shiftData & mask);
        }
    }
}
