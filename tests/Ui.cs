using System;
using System.Reflection;
using System.Windows.Forms;

namespace QuadeRio.Tests
{
    /// <summary>Reaches the forms' own members as the program's designer code does.</summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object owner, string name)
        {
            FieldInfo field = owner.GetType().GetField(name, Any);
            return (T)field.GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, Any).SetValue(owner, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, Any).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Raises a control's event the way a user's action does.</summary>
        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            Call(control, onEvent, args);
        }

        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
        }

        /// <summary>Lets the message loop run until the condition holds or the time is up.</summary>
        public static bool Until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>A folder under the temp folder that is new and empty.</summary>
        public static string NewFolder()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "quaderio-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            System.IO.Directory.CreateDirectory(path);
            return path;
        }
    }
}
