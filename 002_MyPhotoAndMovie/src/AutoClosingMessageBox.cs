using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Shows a borderless dialog centred on Parent, or on the screen when Parent is null, and closes it
/// after timeout milliseconds.
/// </summary>
public class AutoClosingMessageBox
{
    static System.Threading.Timer Tmr;
    public void Show(Form Parent, string text, int timeout)
    {
        Form autoClosingForm = new Form();
        Label displayLabel = new Label();
        autoClosingForm.Size = new Size(4,4);
        autoClosingForm.MaximizeBox = false;
        autoClosingForm.MinimizeBox = false;
        autoClosingForm.ShowIcon = false;
        autoClosingForm.ShowInTaskbar = false;
        autoClosingForm.ControlBox = false;
        autoClosingForm.AutoScaleMode = AutoScaleMode.Dpi;
        autoClosingForm.FormBorderStyle = FormBorderStyle.None;
        autoClosingForm.StartPosition = FormStartPosition.CenterScreen;
        if (Parent != null)
        {
            autoClosingForm.BackColor = Parent.BackColor;
            autoClosingForm.StartPosition = FormStartPosition.Manual;
            // Centred on the parent using the 4x4 form size. For example, a parent at X 100 and
            // 800 wide gives 100 + (800 - 4) / 2 = 498.
            int LocX = Parent.Location.X + (Parent.Width - autoClosingForm.Width) / 2;
            int LocY = Parent.Location.Y + (Parent.Height - autoClosingForm.Height) / 2;
            autoClosingForm.Location = new Point(LocX, LocY);
        }
        
        displayLabel.Location = new Point(12, 12);
        displayLabel.AutoSize = false;
        displayLabel.TextAlign = ContentAlignment.MiddleCenter;
        displayLabel.Font = new Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
        displayLabel.BorderStyle = BorderStyle.None;
        displayLabel.Text = text;
        displayLabel.Dock = DockStyle.None;
        autoClosingForm.Controls.Add(displayLabel);
        // Due time is timeout and period is 0, so the callback fires once. The form is passed as
        // state for the callback to close.
        Tmr = new System.Threading.Timer(new TimerCallback(Tmr_Tick),autoClosingForm, timeout,0);
        autoClosingForm.Top = 0;
        // ShowDialog blocks the caller until the timer closes the form.
        autoClosingForm.ShowDialog();
    }

    /// <summary>
    /// Runs on a thread-pool thread, so Close is marshalled to the form's UI thread through Invoke
    /// when required.
    /// </summary>
    static void Tmr_Tick(object obj)
    {
        Tmr.Dispose();
        if (obj is Form)
        {
            if (((Form)obj).InvokeRequired)
            {
                ((Form)obj).Invoke(new Action<Form>(InvokeMbx), (Form)obj);
            }
            else
                InvokeMbx((Form)obj);
        }
    }

    static void InvokeMbx(Form mbx)
    {
        mbx.Close();
    }
}
