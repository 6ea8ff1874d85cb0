// Stand-in for UserActivityHook (a global Win32 keyboard hook; FrmGloableScene uses it without a namespace
// import, so it is in the global namespace). Here it raises its events from the key messages that the
// program's own windows receive (an application message filter) between Start and Stop.
using System.Windows.Forms;

public class UserActivityHook : IMessageFilter
{
    public event KeyEventHandler KeyDownEvent;
    public event KeyPressEventHandler KeyPressEvent;
    public event KeyEventHandler KeyUpEvent;

    public void Start()
    {
        Application.AddMessageFilter(this);
    }

    public void Stop()
    {
        Application.RemoveMessageFilter(this);
    }

    /// <summary>A handler that sets Handled keeps the key from the window.</summary>
    public bool PreFilterMessage(ref Message m)
    {
        switch (m.Msg)
        {
            case 0x100: case 0x104: // WM_KEYDOWN, WM_SYSKEYDOWN
                return Raise(KeyDownEvent, m);
            case 0x101: case 0x105: // WM_KEYUP, WM_SYSKEYUP
                return Raise(KeyUpEvent, m);
            case 0x102: // WM_CHAR
                var p = new KeyPressEventArgs((char)(long)m.WParam);
                KeyPressEvent?.Invoke(this, p);
                return p.Handled;
        }
        return false;
    }

    private bool Raise(KeyEventHandler handler, Message m)
    {
        if (handler == null) return false;
        var e = new KeyEventArgs((Keys)(int)(long)m.WParam | Control.ModifierKeys);
        handler(this, e);
        return e.Handled;
    }
}
