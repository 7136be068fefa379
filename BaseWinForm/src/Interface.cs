/*
 * Marshals changes to WinForms forms, labels, buttons, progress bars and toolbar combo boxes onto
 * the thread that owns the target control. Each public method checks InvokeRequired. When called
 * from another thread, it packs its arguments into an object array and calls itself again through
 * a private delegate of the same signature via Control.Invoke. On the owning thread it branches on
 * an enum value and applies that one change. DialogForm, SetActionControlButton and
 * ShowListComPort return without effect when the checked control is already disposed. The public
 * lock objects and flag are not used by any method here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Base;

namespace BaseWinForm
{
    /// <summary>
    /// Класс для изменения элементов интерфейса из любого потока
    /// </summary>
    public class Interface
    {
        /// <summary>
        /// Позволяет изменять окно
        /// </summary>
        /// <param name="FormForChange">Какую форму менять</param>
        /// <param name="staty">Что сделать с окном</param>
        /// <param name="str">Текст для окна</param>
        /// <param name="Button1">Кнопочка</param>
        /// <param name="ProgressBar1">Полоска</param>
        /// <param name="Text1">Текст</param>
        public void DialogForm(Form FormForChange, StatusDialog staty, string str, System.Windows.Forms.Button Button1 = null, ProgressBar ProgressBar1 = null, System.Windows.Forms.Label Text1 = null)
        {
          
            // The disposed check comes before InvokeRequired, so a form that is already closed and
            // disposed is never marshalled to or touched.
            if (FormForChange.IsDisposed)
            {
                return;
            }
            else if (FormForChange.InvokeRequired)
            {
                // The delegate mirrors DialogForm's signature. Args must follow the parameter
                // order exactly, because Invoke passes them by position. All six are sent,
                // including optional nulls.
                CloseForm MyDelegate = new CloseForm(DialogForm);
                object[] Args = new object[6];
                Args[0] = FormForChange; Args[1] = staty; Args[2] = str; Args[3] = Button1; Args[4] = ProgressBar1; Args[5] = Text1;
                // Invoke blocks this thread until the owning thread has run the call. There
                // InvokeRequired is false, so the else branch does the work.
                FormForChange.Invoke(MyDelegate, Args);
            }
            else
            {
                // Each call handles one status; a value not listed here does nothing. The button,
                // progress bar and label cases dereference the optional arguments, so callers must
                // pass the matching control for those statuses.
                if (staty == StatusDialog.CLOSE_FORM)  // Закрывает форму
                {
                    FormForChange.Close(); // закрытие формы
                    FormForChange.Dispose(); // уничтожение
                    // Nulling the parameter only clears the local copy. The caller's reference
                    // still points at the disposed form, which the IsDisposed check at the top
                    // then catches on later calls.
                    FormForChange = null;
                }//-------------
                else if (staty == StatusDialog.SHOW_FORM)  // Открывает форму
                {
                    FormForChange.Show();
                }//-------------
                else if ( staty == StatusDialog.ENABLED_BUTTON)  // Кнопка активная
                {
                    Button1.Enabled = true;
                }//-------------
                else if ( staty == StatusDialog.INVISIBLE_BUTTON )  // Кнопка Запретить
                {
                    Button1.Visible = false;
                }//-------------
                else if ( staty == StatusDialog.INVISIBLE_PROGRESSBAR)  // Запретить прогресбар
                {
                    ProgressBar1.Visible = false;
                }//-------------
                else if ( staty == StatusDialog.TEXT_WINDOW)  // Изменить текст
                {
                    // The label gets an 11-point Font on its first TEXT_WINDOW call; later calls
                    // keep it.
                    if (Text1.Font.Size != 11F)
                    {
                        Text1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
                    }
                    Text1.Text = str;
                    // These are fallback coordinates used when the label has no parent. With a
                    // parent, the label is centred horizontally: parent width 300 and label width
                    // 120 give Left = 150 - 60 = 90. The width is read after the new text is
                    // assigned.
                    Text1.Top = 40;
                    Text1.Left = 5;
                    // Every text update also blanks the form's caption.
                    FormForChange.Text = "";
                    Control ControlParent = Text1.Parent;
                    int wParent = 0, wText = 0;
                    if (ControlParent != null)
                    {
                        wParent = ControlParent.Width / 2;
                        wText = Text1.Width / 2;
                        Text1.Left = (wParent - wText);
                    }
                }//-------------
            }
        }
        /// <summary>
        /// The signature must stay identical to DialogForm's, or the delegate construction above no
        /// longer compiles.
        /// </summary>
        private delegate void CloseForm(Form FormForChange, StatusDialog staty, string str, System.Windows.Forms.Button Button1 = null, ProgressBar ProgressBar1 = null, Label Text1 = null);

        /// <summary>
        /// Позволяет изменять панель инструментов
        /// </summary>
        /// <param name="ToolBarForChange">Какую панель менять</param>
        /// <param name="State">Что надо показывать</param>
        /// <param name="bSetValue">Доступно/НеДоступно</param>
        /// <param name="str">Текст который добавляется на экран</param>
        /// <param name="action">Действие</param>
        /// <param name="Combo">Куда добавляется элемент</param>
        /// <param name="Btn">Кнопка</param>
        public void SetActionControlButton(ToolStrip ToolBarForChange, TypWindows State, bool bSetValue = false, string str = null, TypeActionForControl action = TypeActionForControl.ADD, ToolStripComboBox Combo = null, ToolStripButton Btn = null)
        {
            if (ToolBarForChange.IsDisposed)
            {
                return;
            }
            else if (ToolBarForChange.InvokeRequired)
            {
                SetActionControl MyDelegate = new SetActionControl(SetActionControlButton);
                object[] Args = new object[7];
                Args[0] = ToolBarForChange; Args[1] = State; Args[2] = bSetValue; Args[3] = str; Args[4] = action; Args[5] = Combo; Args[6] = Btn;
                ToolBarForChange.Invoke(MyDelegate, Args);
            }
            else
            {
                // Only the Port state touches controls. Waiting and Normal return at once, and any
                // other value falls through with no change.
                if (State == TypWindows.Waiting) return;
                else if (State == TypWindows.Normal) return;
                else if (State == TypWindows.Port)
                {
                    // Every Port call resets the combo to white before its action, so a highlight
                    // set by LightListComPort is cleared by any toolbar action, even ADD.
                    Combo.BackColor = Color.FromArgb(255, 255, 255);

                    if (action == TypeActionForControl.CLEAR)
                    {
                        Combo.Items.Clear();
                        // After the items are removed, the edit text is cleared too, so no stale
                        // selection stays visible.
                        Combo.Text = null;
                    }//-----------
                    else if (action == TypeActionForControl.ADD)
                    {
                        // Null or empty strings are skipped; duplicates are not filtered and
                        // appear twice.
                        if (!String.IsNullOrEmpty(str))
                            Combo.Items.Add(str);
                    }//-----------
                    else if (action == TypeActionForControl.ENABLED)
                    {
                        Combo.Enabled = bSetValue;
                    }//-----------
                    else if (action == TypeActionForControl.START_INDEX)
                    {
                        // This requires the list to hold at least one item, since setting
                        // SelectedIndex to 0 on an empty combo throws ArgumentOutOfRangeException.
                        Combo.SelectedIndex = 0;
                    }//-----------
                    else if (action == TypeActionForControl.CHECKED)
                    {
                        // This action only unchecks Btn and never checks it. bSetValue is ignored
                        // here, and Btn must be non-null.
                        if (Btn.Checked == true)
                            Btn.Checked = false;
                    }//-----------
                }//-------------
            }
        }
        private delegate void SetActionControl(ToolStrip ToolBarForChange, TypWindows State, bool bSetValue = false, string str = null, TypeActionForControl action = TypeActionForControl.ADD, ToolStripComboBox Combo = null, ToolStripButton Btn = null);

        /// <summary>
        /// Объект для блокировки
        /// </summary>
        public object lockerFindAdapter = new object();
        /// <summary>
        /// These shared objects and the stop flag are exposed for callers; nothing in this class
        /// reads or writes them.
        /// </summary>
        public object lockerInterfice = new object();
        public bool m_StopProramm;

        /// <summary>
        /// Показать, а показывать то или нет
        /// </summary>
        /// <param name="FormForChange">Какую форму меняем</param>
        /// <param name="Combo">Куда добавить в  Combobox</param>
        public void ShowListComPort(Form FormForChange, ToolStripComboBox Combo)
        {
       
            if (FormForChange.IsDisposed)
            {
                return;
            }
            else if (FormForChange.InvokeRequired)
            {
                ShowListAdapter MyDelegate = new ShowListAdapter(ShowListComPort);
                object[] Args = new object[2];
                Args[0] = FormForChange; Args[1] = Combo;
                FormForChange.Invoke(MyDelegate, Args);
                // The return ends the worker-thread call once the marshalled call has finished on
                // the UI thread.
                return;
            }
            else
            {
                // The static setting is read on every call. A DropDownHeight of 1 leaves the combo
                // usable but its drop-down effectively empty, while 200 restores a normal list.
                if (Base.CSettingProgramm.bShowListAdapter == false)
                {
                    Combo.DropDownHeight = 1; // скрыть список
                }//-----------
                else
                {
                    Combo.DropDownHeight = 200; // установить нормально
                }//-----------
            }
        }
        private delegate void ShowListAdapter(Form FormForChange, ToolStripComboBox Combo);

        /// <summary>
        /// Подсвечивает красным комбобокс
        /// </summary>
        /// <param name="FormForChange">Какую форму менять</param>
        /// <param name="Combo">Комбобокс</param>
        /// <param name="Light">При котором изменять</param>
        public void LightListComPort(Form FormForChange, ToolStripComboBox Combo, LightComPort Light)
        {
            // Unlike the other methods, this one has no IsDisposed check before marshalling.
            if (FormForChange.InvokeRequired)
            {
                LightListAdapter MyDelegate = new LightListAdapter(LightListComPort);
                object[] Args = new object[3];
                Args[0] = FormForChange; Args[1] = Combo; Args[2] = Light;
                FormForChange.Invoke(MyDelegate, Args);
                return;
            }
            // A LightComPort value other than these three leaves the colour unchanged.
            if (Light == LightComPort.SEARCH) // Поиск
            {
                // Comparing first skips reassigning the same green on repeated SEARCH calls.
                if (Combo.BackColor != Color.FromArgb(73, 230, 99))
                {
                    Combo.BackColor = Color.FromArgb(73, 230, 99);
                }
            } //--------------
            else if (Light == LightComPort.CLEARED) // Очистить
            {
                Combo.BackColor = Color.FromArgb(255, 255, 255);
            }//-----------
            else if (Light == LightComPort.WRONG) // Ошибка
            {
                Combo.BackColor = Color.FromArgb(255, 0, 0);
            }//-----------
        }

        private delegate void LightListAdapter(Form FormForChange, ToolStripComboBox Combo, LightComPort Light);
    }
}
