/*
 * Checks the shared helpers: both command classes pass their parameter to the action and consult
 * the optional predicate, OnPropertyChanged raises the name taken from a property expression,
 * ToObservableCollection keeps item order, and CheckLicense refuses keys.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace EditableGridSettings.Configurations.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// A minimal view model whose setter raises its change through the expression form of
        /// OnPropertyChanged, so the test can see which name that yields.
        /// </summary>
        private class PersonViewModel : BaseViewModel
        {
            private string _name;

            public string Name
            {
                get { return _name; }
                set { _name = value; OnPropertyChanged(() => Name); }
            }
        }

        [Fact]
        public void GenericCommandHandsOnItsParameterWhenThePredicateAllows()
        {
            var handed = 0;
            var command = new BaseCommand<int>(p => handed = p, p => p > 0);
            command.Execute(7);
            Assert.Equal(7, handed);
            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute(0));
            // Without a predicate the command accepts any parameter, even 0, which the predicate
            // above refuses; a null action is rejected at construction.
            Assert.True(new BaseCommand<int>(p => { }).CanExecute(0));
            Assert.Throws<ArgumentNullException>(() => new BaseCommand<int>(null));
        }

        [Fact]
        public void CommandHandsOnItsParameterWhenThePredicateAllows()
        {
            object handed = null;
            var command = new BaseCommand(p => handed = p, p => p != null);
            command.Execute("row");
            Assert.Equal("row", handed);
            Assert.True(command.CanExecute("row"));
            Assert.False(command.CanExecute(null));
            Assert.True(new BaseCommand(p => { }).CanExecute(null));
            Assert.Throws<ArgumentNullException>(() => new BaseCommand(null));
        }

        [Fact]
        public void OnPropertyChangedNamesThePropertyOfTheExpression()
        {
            var model = new PersonViewModel();
            var names = new List<string>();
            model.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            model.Name = "Ana";
            // One assignment must raise exactly one event, named Name.
            Assert.Equal(new[] { "Name" }, names);
        }

        [Fact]
        public void ToObservableCollectionKeepsTheItemsInOrder()
        {
            Assert.Equal(new[] { 3, 1, 2 }, new[] { 3, 1, 2 }.ToObservableCollection());
        }

        [Theory]
        [InlineData("7A1-0F3-QX9Z")]
        [InlineData("")]
        public void CheckLicenseRefusesAKeyThatWasNotIssued(string key)
        {
            // Each key, including the empty one, must be refused with the same second and third
            // arguments.
            Assert.False(LicenseHelper.CheckLicense(key, "10", "Contoso"));
        }
    }
}
