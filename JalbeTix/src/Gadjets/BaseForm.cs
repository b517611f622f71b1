using System.Windows.Forms;

namespace JalbeTix.Gadjets
{
    /// <summary>
    /// Базовое окно прибора, открывается дочерним окном MainForm
    /// </summary>
    public class BaseForm : Form
    {
        private aGadjets deviceControl;

        /// <summary>
        /// Модуль прибора, которым управляет окно
        /// </summary>
        public virtual aGadjets DeviceControl
        {
            get
            {
                return deviceControl;
            }
            set
            {
                deviceControl = value;
            }
        }

        /// <summary>
        /// Главное окно программы
        /// </summary>
        public MainForm MainFormControl
        {
            get
            {
                return MdiParent as MainForm;
            }
        }

        /// <summary>
        /// Передает приращение полосе прогресса главного окна
        /// </summary>
        protected void ChangeProgresBar(int val)
        {
            MainFormControl.ChangeProgresBar(val);
        }
    }
}
