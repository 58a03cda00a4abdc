/*
 * Drives the fifth button's screen over three items, Milk with count 2, and one recipient, Ann at
 * 555. Shop presses the button, runs the test's actions on DoShopping and leaves with Back, then
 * handles later steps such as PickAnn on the recipient screen; what was sent is read back from the
 * outbox file.
 */
using System.IO;
using System.Linq;
using ARBOControls.PPC.SliderList;
using Xunit;

namespace ShoppingList.Tests
{
    /// <summary>
    /// Go shopping: the fifth button's screen.
    /// </summary>
    public class GoShoppingTests : UiTest
    {
        private MainWin _main;

        private void Start()
        {
            _main = App.Start();
            ShopingData.addItem(ShopingData.savedLists[0].itemsList, "Milk", "Dairy", "2");
            ShopingData.addItem(ShopingData.savedLists[0].itemsList, "Apple", "Fruit", "");
            ShopingData.addItem(ShopingData.savedLists[0].itemsList, "Cheese", "Dairy", "");
            ShopingData.smsTargetList.Add(new ShopingData.SMSUser("Ann", "555"));
        }

        private static CheckItem Row(DoShopping f, string text)
        {
            // An item with a count shows it before its name, so Milk's row reads '2 Milk'.
            return Ui.Rows<CheckItem>(Ui.List(f)).Single(r => r.Text == text);
        }

        private static Ui.Step PickAnn()
        {
            // Ann is the only recipient, hence the single headline row.
            return Ui.On<SMSTarget>(f => Ui.Tap(Ui.List(f), Ui.Rows<HeadlineCheckItem>(Ui.List(f)).Single()));
        }

        private void Shop(System.Action<DoShopping> act, params Ui.Step[] more)
        {
            Ui.Drive(() => App.Press(_main, "goShoppingBtn"), new[] { Ui.On<DoShopping>(f =>
            {
                act(f);
                Ui.Menu(f, "menuBack");
            }) }.Concat(more).ToArray());
        }

        private static string Outbox()
        {
            // Carriage returns are dropped so the expected texts can use '\n' alone.
            return File.ReadAllText(App.PathOf("sms-outbox.txt")).Replace("\r", "");
        }

        [Fact]
        public void TickedItemsStayInTheListAndTheListGoesOutBySms()
        {
            Start();
            Shop(f =>
            {
                Ui.Tap(Ui.List(f), Row(f, "Apple"));
                Ui.Menu(f, "menuSendSMS");
            }, PickAnn());
            // Items stay sorted by category, then by name: Cheese, Milk, Apple. So the ticked
            // Apple is the third flag.
            Assert.Equal(new[] { false, false, true }, ShopingData.savedLists[0].itemsList.Select(i => i.isChecked));
            // Every item goes out under its category; the outbox stub trims the body's trailing
            // newline, then writes a line end and a blank line, giving the closing '\n\n'.
            Assert.Equal("To: 555\nShopping list:\n-= Dairy -=\nCheese\n2 Milk\n-= Fruit -=\nApple\n\n", Outbox());
        }

        [Fact]
        public void TheHeaderStaysInViewAndTheListEndsWithinTheClientArea()
        {
            Start();
            int headerTop = -1, listBottom = 0, room = 0;
            Shop(f =>
            {
                headerTop = Ui.Get<MyManilaHeader>(f, "manilaHeader1").Top;
                listBottom = Ui.List(f).Bottom;
                room = f.ClientSize.Height;
            });
            Assert.Equal(0, headerTop);
            // The list must end exactly at the client height, neither short of it nor below it.
            Assert.Equal(room, listBottom);
        }

        [Fact]
        public void SendOnlyCheckedLeavesOutTheOthersAndTheirCategories()
        {
            Start();
            ShopingData._sendOnlyCheckedSMS = true;
            Shop(f =>
            {
                Ui.Tap(Ui.List(f), Row(f, "2 Milk"));
                Ui.Menu(f, "menuSendSMS");
            }, PickAnn());
            // Only '2 Milk' is sent: Cheese is dropped, and Fruit, with nothing ticked, loses its
            // header.
            Assert.Equal("To: 555\nShopping list:\n-= Dairy -=\n2 Milk\n\n", Outbox());
        }

        [Fact]
        public void HiddenCheckedItemsLeaveTheViewAndAnEmptyCategoryLosesItsHeader()
        {
            Start();
            string[] rows = null;
            Shop(f =>
            {
                Ui.Menu(f, "menuHideChecked");
                Ui.Tap(Ui.List(f), Row(f, "Apple"));
                Ui.Tap(Ui.List(f), Row(f, "Cheese"));
                rows = Ui.Rows<TextItem>(Ui.List(f)).Select(r => r.Text).ToArray();
                // Delete removes the two ticked items, then Select all ticks Milk, the one item
                // left.
                Ui.Menu(f, "menuDeleteItems");
                Ui.Menu(f, "menuSelectAll");
            });
            // With hiding on, the ticked Apple and Cheese left the view, and Fruit, now empty,
            // lost its header.
            Assert.Equal(new[] { "Dairy", "2 Milk" }, rows);
            Assert.True(ShopingData._hideChecked);
            Assert.Equal("Milk", ShopingData.savedLists[0].itemsList.Single().name);
            Assert.True(ShopingData.savedLists[0].itemsList.Single().isChecked);
        }
    }
}
