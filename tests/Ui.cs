using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ARBOControls.PPC.SliderList;
using ShoppingList;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShoppingList.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: modal dialogs are acted on from timers that
    /// wait for them to open, taps go through the controls' own mouse handling.
    /// </summary>
    public static class Ui
    {
        public class Step
        {
            public Type FormType;
            public string Name;
            public Action<Form> Act;

            public bool Matches(Form form)
            {
                return FormType != null ? form.GetType() == FormType : form.GetType().Name == Name;
            }
        }

        public static readonly string BaseDir = Path.GetDirectoryName(typeof(MainWin).Assembly.Location);

        private static readonly List<Exception> Errors = new List<Exception>();
        private static readonly List<Timer> Pending = new List<Timer>();
        private static int _ran;

        static Ui()
        {
            Application.ThreadException += (s, e) => Fail(e.Exception);
        }

        /// <summary>
        /// A step that runs on the top-most open form once it is a T.
        /// </summary>
        public static Step On<T>(Action<T> act) where T : Form
        {
            return new Step { FormType = typeof(T), Act = f => act((T)f) };
        }

        /// <summary>
        /// A step for a form of the framework, known by its type name.
        /// </summary>
        public static Step On(string typeName, Action<Form> act)
        {
            return new Step { FormType = null, Act = act, Name = typeName };
        }

        /// <summary>
        /// Runs open, which shows the modal forms that the steps act on, in order.
        /// </summary>
        public static void Drive(Action open, params Step[] steps)
        {
            Errors.Clear();
            _ran = 0;
            Schedule(steps, 0);
            try
            {
                open();
            }
            finally
            {
                foreach (Timer t in Pending.ToList())
                    t.Dispose();
                Pending.Clear();
            }
            if (Errors.Count > 0)
                throw new Exception("UI step failed", Errors[0]);
            Assert.Equal(steps.Length, _ran);
        }

        private static void Schedule(Step[] steps, int i)
        {
            if (i == steps.Length)
                return;
            Step step = steps[i];
            DateTime deadline = DateTime.Now.AddSeconds(20);
            Timer timer = new Timer { Interval = 50 };
            Pending.Add(timer);
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !f.IsDisposed);
                if (top == null || !step.Matches(top))
                {
                    if (DateTime.Now > deadline)
                    {
                        Drop(timer);
                        Fail(new TimeoutException("no " + (step.FormType != null ? step.FormType.Name : step.Name) + " opened; top is " + (top == null ? "none" : top.GetType().Name)));
                    }
                    return;
                }
                Drop(timer);
                _ran++;
                Schedule(steps, i + 1);
                try
                {
                    step.Act(top);
                }
                catch (Exception ex)
                {
                    Fail(ex);
                }
            };
            timer.Start();
        }

        private static void Drop(Timer timer)
        {
            timer.Stop();
            Pending.Remove(timer);
            timer.Dispose();
        }

        /// <summary>
        /// Records the failure and closes every open form, so that the test returns.
        /// </summary>
        private static void Fail(Exception ex)
        {
            Errors.Add(ex);
            foreach (Timer t in Pending.ToList())
                Drop(t);
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                f.Close();
        }

        public static T Get<T>(object owner, string field)
        {
            FieldInfo info = null;
            for (Type t = owner.GetType(); info == null; t = t.BaseType)
                info = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)info.GetValue(owner);
        }

        /// <summary>
        /// Picks the menu entry kept in the form's field of that name.
        /// </summary>
        public static void Menu(Form form, string field)
        {
            Get<MenuItem>(form, field).PerformClick();
        }

        /// <summary>
        /// Turns the screen under the form, as the phone does when it is rotated.
        /// </summary>
        public static void Rotate(Form form)
        {
            form.GetType().GetField("_orientation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90);
            Invoke(form, "OnResize", EventArgs.Empty);
        }

        public static void Click(Control control)
        {
            Invoke(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Presses and releases the mouse at the point of the control.
        /// </summary>
        public static void Press(Control control, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Invoke(control, "OnMouseDown", e);
            Invoke(control, "OnMouseUp", e);
        }

        public static void Press(Control control)
        {
            Press(control, control.Width / 2, control.Height / 2);
        }

        /// <summary>
        /// Taps the row of the list at x pixels from its left.
        /// </summary>
        public static void Tap(SliderList list, IItem row, int x = 200)
        {
            int top = 0;
            foreach (TextItem shown in list.Rows(true))
            {
                if (shown == row)
                {
                    Press(list, x, top + shown.Height / 2);
                    return;
                }
                top += shown.Height;
            }
            throw new InvalidOperationException("row not shown");
        }

        /// <summary>
        /// The rows of the list, those of groups included, of type T.
        /// </summary>
        public static List<T> Rows<T>(SliderList list)
        {
            return list.Rows(false).OfType<T>().ToList();
        }

        /// <summary>
        /// Types the path into the framework's open-file dialog and opens it.
        /// </summary>
        public static void OpenFile(Form dialogForm, string path)
        {
            FileDialog dialog = Get<FileDialog>(dialogForm, "owner");
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        }

        /// <summary>
        /// A step that notes the message box's header and text, joined by "|", and presses its
        /// centre button, or the left or right one of two.
        /// </summary>
        public static Step Box(Action<string> seen, MyMessageBox.Result button = MyMessageBox.Result.Center)
        {
            return On<MyMessageBox>(box =>
            {
                seen(box.manilaHeader1.Text + "|" + Get<TextBox>(box, "textBox1").Text.Replace("\r\n", "|"));
                Click(button == MyMessageBox.Result.LeftButton ? box.manilaButtonLeft
                    : button == MyMessageBox.Result.RightButton ? box.manilaButtonRight : box.manilaButtonCenter);
            });
        }

        public static SliderList List(Form form)
        {
            return Get<SliderList>(form, "sliderList1");
        }

        private static void Invoke(object target, string method, EventArgs e)
        {
            MethodInfo m = null;
            for (Type t = target.GetType(); m == null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            m.Invoke(target, new object[] { e });
        }
    }
}
