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
    // One timer for each box, so boxes shown at the same time each close their own form.
    System.Threading.Timer Tmr;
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
        displayLabel.Location = new Point(12, 12);
        displayLabel.AutoSize = false;
        displayLabel.TextAlign = ContentAlignment.MiddleCenter;
        displayLabel.Font = new Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
        displayLabel.BorderStyle = BorderStyle.None;
        displayLabel.Text = text;
        displayLabel.Dock = DockStyle.None;
        // The form holds the text with a 12-pixel margin; an empty text keeps the 4x4 size.
        if (text != "")
        {
            displayLabel.Size = TextRenderer.MeasureText(text, displayLabel.Font);
            autoClosingForm.ClientSize = displayLabel.Size + new Size(24, 24);
        }
        autoClosingForm.Controls.Add(displayLabel);
        if (Parent != null)
        {
            autoClosingForm.BackColor = Parent.BackColor;
            autoClosingForm.StartPosition = FormStartPosition.Manual;
            // Centred on the parent using the form's final size. For example, a parent at X 100
            // and 800 wide with a 4-wide form gives 100 + (800 - 4) / 2 = 498.
            int LocX = Parent.Location.X + (Parent.Width - autoClosingForm.Width) / 2;
            int LocY = Parent.Location.Y + (Parent.Height - autoClosingForm.Height) / 2;
            autoClosingForm.Location = new Point(LocX, LocY);
        }
        // Due time is timeout and period is 0, so the callback fires once. The form is passed as
        // state for the callback to close. The timer starts once the form has its window, so even
        // a very short timeout finds a form to close.
        autoClosingForm.Load += delegate { Tmr = new System.Threading.Timer(new TimerCallback(Tmr_Tick), autoClosingForm, timeout, 0); };
        // Without a parent, CenterScreen places the form when it is shown.
        if (Parent == null) autoClosingForm.Top = 0;
        // ShowDialog blocks the caller until the timer closes the form.
        autoClosingForm.ShowDialog();
        autoClosingForm.Dispose();
    }

    /// <summary>
    /// Runs on a thread-pool thread, so Close is marshalled to the form's UI thread through Invoke
    /// when required.
    /// </summary>
    void Tmr_Tick(object obj)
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
