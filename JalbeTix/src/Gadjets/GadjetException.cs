using System;

namespace JalbeTix.Gadjets
{
    /// <summary>
    /// Прибор не ответил или связь с ним потеряна
    /// </summary>
    public class GadjetException : Exception
    {
        public GadjetException(string message) : base(message)
        {
        }

        public GadjetException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
