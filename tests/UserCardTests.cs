/*
 * Checks DTDUserCard against the Windows stub card: values set through it are read back with
 * GetValue, and refused arguments log an error and store nothing. Reads go through Host.Get, so
 * each one waits for its callback on the test thread.
 */
using Xunit;

namespace LansaVan.Analytics.Tests
{
    public class UserCardTests : Host
    {
        /// <summary>
        /// Turns the callback-style GetValue into a plain return value; a key that the card lacks
        /// comes back as null.
        /// </summary>
        private static object GetValue(string key)
        {
            return Get<object>(onGet => DTDUserCard.GetValue(key, onGet));
        }

        [Fact]
        public void TesterAndCheaterMarksReachTheCard()
        {
            DTDUserCard.SetTester(true);
            DTDUserCard.SetCheater(false);

            Assert.Equal(true, GetValue("tester"));
            Assert.Equal(false, GetValue("cheater"));
        }

        [Fact]
        public void SetValuesOfEachTypeAreReadBack()
        {
            DTDUserCard.Set("flag", true);
            DTDUserCard.Set("coins", 10L);
            DTDUserCard.Set("ratio", 0.5);
            DTDUserCard.Set("name", "Ann");

            Assert.Equal(true, GetValue("flag"));
            Assert.Equal(10L, GetValue("coins"));
            Assert.Equal(0.5, GetValue("ratio"));
            Assert.Equal("Ann", GetValue("name"));
        }

        [Fact]
        public void UnsetRemovesTheKeys()
        {
            DTDUserCard.Set("first", "a");
            DTDUserCard.Set("second", 2L);
            // The null among the keys must not stop the other two from being removed.
            DTDUserCard.Unset("first", null, "second");

            Assert.Null(GetValue("first"));
            Assert.Null(GetValue("second"));
        }

        [Fact]
        public void IncrementAddsToTheStoredNumber()
        {
            DTDUserCard.Set("score", 5L);
            DTDUserCard.Increment("score", 2L);
            // 5 plus 2 stays a long, 7.
            Assert.Equal(7L, GetValue("score"));

            DTDUserCard.Increment("score", 0.5);
            // Adding the double 0.5 to the long 7 stores the double 7.5.
            Assert.Equal(7.5, GetValue("score"));
        }

        [Fact]
        public void ClearUserEmptiesTheCard()
        {
            DTDUserCard.Set("level", 3L);
            DTDUserCard.ClearUser();

            Assert.Null(GetValue("level"));
        }

        [Fact]
        public void SetWithAnEmptyKeyIsRefusedAndStoresNothing()
        {
            DTDUserCard.Set("", 1L);

            Assert.Contains("In the Set method an error has occurred:\n\tThe key argument value is empty!", Log);
            // The refused call leaves no value under the empty key.
            Assert.Null(GetValue(""));
        }

        [Fact]
        public void StringValuesAndKeysAreChecked()
        {
            DTDUserCard.Set("nick", "");
            DTDUserCard.Set("ni\0ck", "Bob");
            DTDUserCard.Set("nick", "B\0b");

            Assert.Contains("The value argument value is empty!", Log);
            Assert.Contains("The key argument value contains \\0 symbol!", Log);
            Assert.Contains("The value argument value contains \\0 symbol!", Log);
            // None of the three calls stores anything under "nick".
            Assert.Null(GetValue("nick"));
        }

        [Fact]
        public void GetValueRefusesANullCallbackOrKey()
        {
            DTDUserCard.GetValue("key", null);
            // A null callback and a null key are each refused with their own message.
            DTDUserCard.GetValue(null, value => { });

            Assert.Contains("In the GetValue method an error has occurred:\n\t The callback argument value is null!", Log);
            Assert.Contains("In the GetValue method an error has occurred:\n\t The key argument value is null!", Log);
        }

        [Fact]
        public void UnsetRefusesANullArray()
        {
            DTDUserCard.Unset(null);

            // This message is worded differently from the other argument errors, and the call also
            // logs a cancel line.
            Assert.Contains("In the Unset method error has occurred: \n\t Keys is null", Log);
            Assert.Contains("Execution of the Unset method was canceled!", Log);
        }
    }
}
