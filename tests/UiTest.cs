using System;
using System.Linq;
using System.Windows.Forms;

namespace ShoppingList.Tests
{
    /// <summary>
    /// Closes every form a test left open, so that a failed test does not disturb the next.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                form.Dispose();
        }
    }
}
