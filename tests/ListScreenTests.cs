/*
 * Works through the screens of the second to fourth buttons: saved lists, categories and SMS
 * recipients. Each test types into the screen's text box and presses its add button, taps rows and
 * uses the menu, then checks the shared ShopingData lists afterwards. Where a screen raises a
 * message box, Ui.Box receives its text and, where given, the button to answer with.
 */
using System.IO;
using System.Linq;
using ARBOControls.PPC.SliderList;
using Microsoft.WindowsMobile.Forms;
using Xunit;

namespace ShoppingList.Tests
{
    /// <summary>
    /// Saved lists, Categories and SMS recipients: the second to fourth buttons' screens.
    /// </summary>
    public class ListScreenTests : UiTest
    {
        private static HeadlineCheckItem Headline(SliderList list, string text)
        {
            // Saved lists and recipients show their name as a row's headline, so rows are matched
            // on HeadlineText.
            return Ui.Rows<HeadlineCheckItem>(list).Single(r => r.HeadlineText == text);
        }

        [Fact]
        public void SavedListsAddRenameOpenAndDelete()
        {
            MainWin main = App.Start();
            string title = null;
            Ui.Drive(() => App.Press(main, "savedListsBtn"),
                Ui.On<SelectNamedList>(f =>
                {
                    MyManilaTextBox name = Ui.Get<MyManilaTextBox>(f, "txtAddItem");
                    PictureButton add = Ui.Get<PictureButton>(f, "btnAddItem");
                    name.Text = "Weekend";
                    Ui.Press(add);
                    name.Text = "Party";
                    Ui.Press(add);
                    // Tapping near the left edge picks Weekend for menuEdit, which loads its name
                    // into the text box; pressing add with the changed name then renames the list
                    // instead of adding one.
                    Ui.Tap(Ui.List(f), Headline(Ui.List(f), "Weekend"), 10);
                    Ui.Menu(f, "menuEdit");
                    Assert.Equal("Weekend", name.Text);
                    name.Text = "Weekly";
                    Ui.Press(add);
                    // Weekly is tapped near its right edge; the list screen reached after Back
                    // shows Weekly in its header.
                    Ui.Tap(Ui.List(f), Headline(Ui.List(f), "Weekly"), Ui.List(f).Width - 10);
                    Ui.Menu(f, "menuSelectAll");
                    // With every row ticked, Delete still leaves the unnamed Shopping List and
                    // Weekly, as the last assert expects; only Party goes.
                    Ui.Menu(f, "menuDeleteItems");
                    Ui.Menu(f, "menuBack");
                }),
                Ui.On<ShopingList>(list =>
                {
                    title = Ui.Get<MyManilaHeader>(list, "manilaHeader1").Text;
                    ShopingData.addItem(ShopingData.savedLists.Single(l => l.name == "Weekly").itemsList, "Milk", "Dairy", "");
                    Ui.Menu(list, "menuBack");
                }),
                Ui.Box(seen => { }, MyMessageBox.Result.RightButton));
            Assert.Equal("Weekly", title);
            Assert.Equal(new[] { "Shopping List", "Weekly" }, ShopingData.savedLists.Select(l => l.name));
        }

        [Fact]
        public void AListAddedInTheCopyPickerKeepsTheOpenListHiddenAndTheRenameOnItsList()
        {
            MainWin main = App.Start();
            ShopingData.addList("Weekend");
            ShopingData.addItem(ShopingData.savedLists[1].itemsList, "Milk", "Dairy", "");
            string[] offered = null;
            Ui.Drive(() => App.Press(main, "savedListsBtn"),
                Ui.On<SelectNamedList>(f =>
                {
                    // Weekend is picked for editing and then tapped near its right edge before the
                    // new name is pressed in; the rename still lands on Weekend.
                    Ui.Tap(Ui.List(f), Headline(Ui.List(f), "Weekend"), 10);
                    Ui.Menu(f, "menuEdit");
                    Ui.Tap(Ui.List(f), Headline(Ui.List(f), "Weekend"), Ui.List(f).Width - 10);
                    Ui.Get<MyManilaTextBox>(f, "txtAddItem").Text = "Weekly";
                    Ui.Press(Ui.Get<PictureButton>(f, "btnAddItem"));
                    Ui.Menu(f, "menuBack");
                }),
                Ui.On<ShopingList>(list =>
                {
                    Ui.Menu(list, "menuSelectAll");
                    // Copying the ticked Milk asks for a target list in a second SelectNamedList.
                    Ui.Menu(list, "menuCopyToList");
                    Ui.Menu(list, "menuBack");
                }),
                Ui.On<SelectNamedList>(picker =>
                {
                    Ui.Get<MyManilaTextBox>(picker, "txtAddItem").Text = "Party";
                    Ui.Press(Ui.Get<PictureButton>(picker, "btnAddItem"));
                    // The picker leaves out the open list, Weekly, and Party, added in the picker
                    // itself, joins the choices.
                    offered = Ui.Rows<HeadlineCheckItem>(Ui.List(picker)).Select(r => r.HeadlineText).ToArray();
                    Ui.Tap(Ui.List(picker), Headline(Ui.List(picker), "Party"));
                }));
            Assert.Equal(new[] { "Shopping List", "Party" }, offered);
            Assert.Equal(new[] { "Shopping List", "Party", "Weekly" }, ShopingData.savedLists.Select(l => l.name));
            // Lists sort with the unnamed one first and the rest by name, so index 1 is Party,
            // which received the copied Milk.
            Assert.Equal("Milk", ShopingData.savedLists[1].itemsList.Single().name);
        }

        [Fact]
        public void DeletingAListWithItemsAsksFirst()
        {
            MainWin main = App.Start();
            ShopingData.addList("Weekend");
            ShopingData.addItem(ShopingData.savedLists[1].itemsList, "Milk", "Dairy", "");
            string header = null;
            Ui.Drive(() => App.Press(main, "savedListsBtn"),
                Ui.On<SelectNamedList>(f =>
                {
                    Ui.Tap(Ui.List(f), Headline(Ui.List(f), "Weekend"), 10);
                    // Weekend holds Milk, so deleting it raises a box whose header begins 'Delete
                    // list'; the left button confirms, and the list is gone.
                    Ui.Menu(f, "menuDeleteItems");
                    Ui.Menu(f, "menuBack");
                }),
                Ui.Box(seen => header = seen, MyMessageBox.Result.LeftButton));
            Assert.StartsWith("Delete list|", header);
            Assert.Single(ShopingData.savedLists);
        }

        [Fact]
        public void CategoriesAddRenameAndDeleteButNeverCheckTheGeneralOne()
        {
            MainWin main = App.Start();
            bool generalChecked = true;
            Ui.Drive(() => App.Press(main, "categoriesBtn"), Ui.On<Categories>(f =>
            {
                SliderList list = Ui.List(f);
                MyManilaTextBox name = Ui.Get<MyManilaTextBox>(f, "txtAddItem");
                PictureButton add = Ui.Get<PictureButton>(f, "btnAddItem");
                foreach (string category in new[] { "Dairy", "Fruit", "Bread" })
                {
                    name.Text = category;
                    Ui.Press(add);
                }
                Ui.Tap(list, Ui.Rows<CheckItem>(list).Single(r => r.Text == "Dairy"));
                Ui.Menu(f, "menuEdit");
                name.Text = "Milk products";
                Ui.Press(add);
                // Row 0 is General because a general category sorts first; neither tapping it nor
                // Select all may tick it.
                Ui.Tap(list, Ui.Rows<CheckItem>(list)[0]);
                Ui.Menu(f, "menuSelectAll");
                generalChecked = Ui.Rows<CheckItem>(list)[0].Checked;
                // Select all ticked every other row, and tapping Milk products unticks it, so
                // Delete removes only Fruit and Bread.
                Ui.Tap(list, Ui.Rows<CheckItem>(list).Single(r => r.Text == "Milk products"));
                Ui.Menu(f, "menuDelete");
                Ui.Menu(f, "menuBack");
            }));
            Assert.False(generalChecked);
            Assert.Equal(new[] { "General", "Milk products" }, ShopingData.categoryList.Select(c => c.name));
        }

        [Fact]
        public void ADeletedCategoryIsSavedByAutoSaveOnBack()
        {
            MainWin main = App.Start();
            ShopingData._autoSave = true;
            ShopingData.addCategory("Dairy");
            // Saving first puts Dairy into the file, so its later absence shows that Back wrote
            // the file again.
            ShopingData.Save();
            Ui.Drive(() => App.Press(main, "categoriesBtn"), Ui.On<Categories>(f =>
            {
                Ui.Tap(Ui.List(f), Ui.Rows<CheckItem>(Ui.List(f)).Single(r => r.Text == "Dairy"));
                Ui.Menu(f, "menuDelete");
                Ui.Menu(f, "menuBack");
            }));
            Assert.DoesNotContain("Dairy", File.ReadAllText(App.PathOf("ShoppingList.xml")));
        }

        [Fact]
        public void SmsRecipientsAddEditDeleteAndTakeOneFromThePhonebook()
        {
            MainWin main = App.Start();
            // The phone book is read from contacts.txt beside the program, with Bob first and
            // Carol second.
            File.WriteAllText(App.PathOf("contacts.txt"), "Bob;+100\nCarol;+200\n");
            string missing = null;
            Ui.Drive(() => App.Press(main, "smsPeopleBtn"),
                Ui.On<SMSTarget>(f =>
                {
                    SliderList list = Ui.List(f);
                    MyManilaTextBox name = Ui.Get<MyManilaTextBox>(f, "txtName");
                    MyManilaTextBox number = Ui.Get<MyManilaTextBox>(f, "txtPhoneNumber");
                    PictureButton add = Ui.Get<PictureButton>(f, "btnAddItem");
                    name.Text = "Ann";
                    // Ann without a number raises the 'Missing input' box taken by the Ui.Box step
                    // and adds nobody.
                    Ui.Press(add);
                    number.Text = "555";
                    Ui.Press(add);
                    name.Text = "Dan";
                    number.Text = "777";
                    Ui.Press(add);
                    Ui.Tap(list, Headline(list, "Ann"));
                    Ui.Menu(f, "menuEdit");
                    number.Text = "556";
                    // Editing Ann and pressing add with the new number replaces 555 with 556
                    // rather than adding a second Ann.
                    Ui.Press(add);
                    Ui.Tap(list, Headline(list, "Dan"));
                    Ui.Menu(f, "menuDelete");
                    // The phone book is opened twice: in the first dialog OK takes index 1, Carol,
                    // and the second is cancelled, which adds no one.
                    Ui.Menu(f, "menuPhonbook");
                    Ui.Menu(f, "menuPhonbook");
                    Ui.Menu(f, "menuBack");
                }),
                Ui.Box(seen => missing = seen),
                Ui.On<ChooseContactDialog>(book =>
                {
                    book.Contacts.SelectedIndex = 1;
                    book.OkButton.PerformClick();
                }),
                Ui.On<ChooseContactDialog>(book => book.CancelButtonControl.PerformClick()));
            Assert.StartsWith("Missing input|", missing);
            Assert.Equal(new[] { "Ann 556", "Carol +200" }, ShopingData.smsTargetList.Select(u => u.name + " " + u.phone));
        }
    }
}
