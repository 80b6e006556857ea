using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FormsTesting
{
    /// <summary>
    /// Drives windows on the test's thread as a user would: calls their handlers, answers the modal
    /// dialogs and message boxes they open, and pumps messages while waiting.
    /// </summary>
    static class CFormsDriver
    {
        const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static object Call(object target, string strMethod, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(strMethod, Members).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Get<T>(object target, string strMember)
        {
            FieldInfo field = target.GetType().GetField(strMember, Members);
            return (T)(field != null ? field.GetValue(target) : target.GetType().GetProperty(strMember, Members).GetValue(target));
        }

        /// <summary>
        /// Runs action; the first visible form whose type is named strFormType (MessageBoxForm for a
        /// message box) that opens meanwhile gets answer. Fails when none opened.
        /// </summary>
        public static void Answer(string strFormType, Action<Form> answer, Action action)
        {
            bool bAnswered = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == strFormType && f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    bAnswered = true;
                    answer(form);
                };
                timer.Start();
                action();
            }

            Assert.True(bAnswered, strFormType + " did not open");
        }

        /// <summary>
        /// Closes every message box still open at each tick and adds its text to texts, so a
        /// handler that fails ends its test instead of holding it.
        /// </summary>
        public static Timer CloseUnansweredBoxes(List<string> texts)
        {
            var timer = new Timer { Interval = 3000 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    texts.Add(MessageText(box));
                    box.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The text of a Mono message box.
        /// </summary>
        public static string MessageText(Form messageBox)
        {
            return Get<string>(messageBox, "msgbox_text");
        }

        public static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
