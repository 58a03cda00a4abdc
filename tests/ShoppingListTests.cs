/*
 * Tests for the shopping-list editing screen, run by working its controls and then checking the
 * data left in ShopingData. Each test seeds items and categories with Start. Edit then opens the
 * screen from the main window, runs an action on it and presses Back. Extra steps answer the
 * dialogs the action opens, such as the category picker, message boxes and the list picker.
 * Assertions read the first saved list through Items, so Start must run before Edit because it
 * sets _main.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ARBOControls.PPC.SliderList;
using Xunit;

namespace ShoppingList.Tests
{
    /// <summary>
    /// Edit shopping list: the first button's screen.
    /// </summary>
    public class ShoppingListTests : UiTest
    {
        private static MyManilaTextBox Name(ShopingList f) => Ui.Get<MyManilaTextBox>(f, "txtAddItem");
        private static MyManilaTextBox Count(ShopingList f) => Ui.Get<MyManilaTextBox>(f, "txtCount");
        private static MyManilaButton Category(ShopingList f) => Ui.Get<MyManilaButton>(f, "btnCategory");
        private static void Add(ShopingList f) => Ui.Press(Ui.Get<PictureButton>(f, "btnAddItem"));

        private static CheckItem Row(ShopingList f, string text)
        {
            // Single fails when no row or several rows have this text, so the row texts a test
            // taps, such as "2 Milk", must be unique.
            return Ui.Rows<CheckItem>(Ui.List(f)).Single(r => r.Text == text);
        }

        private static Ui.Step PickCategory(string name)
        {
            // Step for the Categories dialog: it taps the radio row whose text matches the name
            // exactly, and it fails if there is no such row.
            return Ui.On<Categories>(c => Ui.Tap(Ui.List(c), Ui.Rows<RadioItem>(Ui.List(c)).Single(r => r.Text == name)));
        }

        /// <summary>
        /// Set by Start and read by Edit to reach the button that opens the list screen.
        /// </summary>
        private MainWin _main;

        /// <summary>
        /// Opens the list from the main screen, runs the steps and leaves with Back.
        /// </summary>
        private void Edit(Action<ShopingList> act, params Ui.Step[] more)
        {
            // The list-screen step comes first, followed by the caller's steps in the order given,
            // one for each dialog the action opens.
            Ui.Drive(() => App.Press(_main, "editShoppingBtn"), new[] { Ui.On<ShopingList>(f =>
            {
                act(f);
                Ui.Menu(f, "menuBack");
            }) }.Concat(more).ToArray());
        }

        private void Start(params (string name, string category, string count)[] items)
        {
            _main = App.Start();
            foreach (var i in items)
                ShopingData.addItem(ShopingData.savedLists[0].itemsList, i.name, i.category, i.count);
            // These are the only categories the picker steps choose from.
            foreach (string category in new[] { "Dairy", "Fruit", "Greens" })
                ShopingData.addCategory(category);
        }

        private static string Items()
        {
            // Each item becomes category,count,name, and items are joined by semicolons. For
            // example, Start(("Milk","Dairy","2")) gives "Dairy,2,Milk", and an empty list gives
            // "".
            return string.Join(";", ShopingData.savedLists[0].itemsList.Select(i => i.category + "," + i.count + "," + i.name));
        }

        [Fact]
        public void AddsAnItemWithItsCountAndThePickedCategory()
        {
            Start();
            string[] shown = null;
            Edit(f =>
            {
                Name(f).Text = "Milk";
                // Three presses of plus and one of minus should leave the count at 2, which the
                // assertion checks as "Dairy,2,Milk".
                Ui.Press(Ui.Get<PictureButton>(f, "btnPlus"));
                Ui.Press(Ui.Get<PictureButton>(f, "btnPlus"));
                Ui.Press(Ui.Get<PictureButton>(f, "btnPlus"));
                Ui.Press(Ui.Get<PictureButton>(f, "btnMinus"));
                // Opens the Categories dialog, which the PickCategory("Dairy") step answers.
                Ui.Click(Category(f));
                Add(f);
                // Records each group header with its first sub-item, for example "Dairy:2 Milk",
                // where the count comes before the name.
                shown = Ui.List(f).Items.OfType<GroupItem>().Select(g => g.Text + ":" + ((TextItem)g.SubItems[0]).Text).ToArray();
            }, PickCategory("Dairy"));
            Assert.Equal("Dairy,2,Milk", Items());
            Assert.Equal(new[] { "Dairy:2 Milk" }, shown);
            Assert.True(ShopingData._changed);
        }

        [Fact]
        public void AnEmptyNameShowsTheMissingInputMessageAndAddsNothing()
        {
            Start();
            string header = null;
            // The Box step passes the message text to the callback so the test can check it after
            // the screen closes.
            Edit(f => Add(f), Ui.Box(seen => header = seen));
            Assert.Equal("Missing input||Please fill in every field.", header);
            Assert.Equal("", Items());
        }

        [Fact]
        public void MessageBoxesOneAfterAnotherEachCoverTheScreenFromItsTopLeft()
        {
            Start();
            var seen = new System.Collections.Generic.List<System.Drawing.Rectangle>();
            Ui.Step box = Ui.On<MyMessageBox>(b =>
            {
                seen.Add(b.RectangleToScreen(b.ClientRectangle));
                // Clicking the centre button closes each box, so the second Add can show the next
                // one.
                Ui.Click(b.manilaButtonCenter);
            });
            Edit(f =>
            {
                Add(f);
                Add(f);
            }, box, box);
            Assert.Equal(new[] { Screen.PrimaryScreen.Bounds, Screen.PrimaryScreen.Bounds }, seen);
        }

        [Fact]
        public void EditOfOneCheckedItemOverwritesItAndCopyAddsAnother()
        {
            Start(("Milk", "Dairy", "2"), ("Apple", "Fruit", ""));
            Edit(f =>
            {
                // A row shows the count before the name, so Apple, whose count is empty, shows as
                // just "Apple".
                Ui.Tap(Ui.List(f), Row(f, "2 Milk"));
                Ui.Menu(f, "menuEdit");
                Assert.Equal(("Milk", "2", "Dairy"), (Name(f).Text, Count(f).Text, Category(f).Text));
                Name(f).Text = "Cream";
                Add(f);
                Ui.Tap(Ui.List(f), Row(f, "Apple"));
                Ui.Menu(f, "menuCopy");
                Name(f).Text = "Pear";
                Add(f);
            });
            // Edit replaced Milk in place, and Copy added Pear with Apple's category and empty
            // count.
            Assert.Equal("Dairy,2,Cream;Fruit,,Apple;Fruit,,Pear", Items());
        }

        [Fact]
        public void MultiEditKeepsTheValuesLeftAtQuestionMarksAndWritesTheOthers()
        {
            Start(("Milk", "Dairy", "2"), ("Apple", "Fruit", "3"), ("Kiwi", "Fruit", "3"));
            string[] edit = null;
            Edit(f =>
            {
                Ui.Menu(f, "menuSelectAll");
                Ui.Menu(f, "menuEdit");
                // With three items checked, the name field shows a placeholder and is disabled.
                // Count and category show "<?>" because the checked items differ in both.
                edit = new[] { Name(f).Text, Name(f).Enabled.ToString(), Count(f).Text, Category(f).Text };
                // Minus leaves "<?>" as it is, so on Add every count stays unchanged.
                Ui.Press(Ui.Get<PictureButton>(f, "btnMinus"));
                edit = edit.Append(Count(f).Text).ToArray();
                Ui.Click(Category(f));
                // Only the category was changed, so all three items get Greens and keep their
                // names and counts.
                Add(f);
                Ui.Tap(Ui.List(f), Row(f, "2 Milk"));
                Ui.Tap(Ui.List(f), Row(f, "3 Apple"));
                Ui.Menu(f, "menuEdit");
                edit = edit.Append(Count(f).Text).ToArray();
                // Milk (2) and Apple (3) differ, so the count shows "<?>". Plus turns it into "",
                // which Add writes to both items, while Kiwi keeps 3.
                Ui.Press(Ui.Get<PictureButton>(f, "btnPlus"));
                edit = edit.Append(Count(f).Text).ToArray();
                Add(f);
            }, PickCategory("Greens"));
            Assert.Equal(new[] { "<...........>", "False", "<?>", "<?>", "<?>", "<?>", "" }, edit);
            Assert.Equal("Greens,,Apple;Greens,3,Kiwi;Greens,,Milk", Items());
        }

        [Fact]
        public void CheckedItemsAreCopiedToAnotherListAndDeleted()
        {
            Start(("Milk", "Dairy", "2"), ("Apple", "Fruit", ""));
            ShopingData.addList("Weekend");
            Edit(f =>
            {
                Ui.Menu(f, "menuSelectAll");
                // Selecting all and then none clears every check, so only Milk is checked
                // afterwards.
                Ui.Menu(f, "menuSelectNone");
                Ui.Tap(Ui.List(f), Row(f, "2 Milk"));
                // Opens SelectNamedList, which the step below answers by tapping "Weekend".
                Ui.Menu(f, "menuCopyToList");
                Ui.Menu(f, "menuDeleteItems");
            }, Ui.On<SelectNamedList>(lists =>
                Ui.Tap(Ui.List(lists), Ui.Rows<HeadlineCheckItem>(Ui.List(lists)).Single(r => r.HeadlineText == "Weekend"))));
            Assert.Equal("Fruit,,Apple", Items());
            ShopingData.Item copy = ShopingData.savedLists.Single(l => l.name == "Weekend").itemsList.Single();
            // The copy keeps Milk's name, category and count but is not checked.
            Assert.Equal(("Milk", "Dairy", "2", false), (copy.name, copy.category, copy.count, copy.isChecked));
        }

        [Fact]
        public void DeleteWithNothingCheckedSaysSoAndKeepsTheItems()
        {
            Start(("Milk", "Dairy", "2"));
            string header = null;
            Edit(f => Ui.Menu(f, "menuDeleteItems"), Ui.Box(seen => header = seen));
            // Only the header is checked, so the rest of the message text is left free.
            Assert.StartsWith("Nothing checked|", header);
            Assert.Equal("Dairy,2,Milk", Items());
        }
    }
}
