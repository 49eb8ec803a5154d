using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuadeRio.Tests
{
    /// <summary>
    /// Answers the dialogs the program shows, as a user would: message boxes get Answer (OK when
    /// that is their only button), file and folder dialogs get the next of Paths, other modal forms
    /// go to OnForm. Their texts are kept in Messages.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Paths = new Queue<string>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<Form> OnForm;

        public Dialogs()
        {
            timer.Tick += (sender, e) => Answer_Dialogs();
            timer.Start();
        }

        private static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                    return field.GetValue(owner);
            }
            return null;
        }

        private static void SetField(object owner, string name, object value)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                {
                    field.SetValue(owner, value);
                    return;
                }
            }
        }

        private void Answer_Dialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.Visible || !form.Modal || answered.Contains(form))
                    continue;
                answered.Add(form);
                string type = form.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    lock (Messages)
                        Messages.Add((string)Field(form, "msgbox_text"));
                    MessageBoxButtons buttons = (MessageBoxButtons)Field(form, "msgbox_buttons");
                    DialogResult result = buttons == MessageBoxButtons.OK ? DialogResult.OK : Answer;
                    form.BeginInvoke(new Action(() => form.DialogResult = result));
                }
                else if (type == "DialogForm")
                {
                    object owner = Field(form, "owner");
                    string path = Paths.Count > 0 ? Paths.Dequeue() : null;
                    if (owner is FileDialog)
                        SetField(owner, "fileNames", new[] { path });
                    else
                        SetField(owner, "selectedPath", path);
                    form.BeginInvoke(new Action(() => form.DialogResult = path == null ? DialogResult.Cancel : DialogResult.OK));
                }
                else
                {
                    OnForm?.Invoke(form);
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
