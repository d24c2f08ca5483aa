namespace MellaRix.Utilities
{
    /// <summary>
    /// Capital letter input.
    /// </summary>
    public class CapitalLetterInputConverter : InputValidatorDecorator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CapitalLetterInputConverter"/> class.
        /// </summary>
        public CapitalLetterInputConverter()
        {
            // place holder for unit testing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CapitalLetterInputConverter"/> class
        /// executes inner decorators before the initial character evaluation is done.
        /// </summary>
        /// <param name="inner">Validation input.</param>
        public CapitalLetterInputConverter(IInputValidator inner) :
            base(inner)
        {
            // place holder for unit testing
        }

        /// <summary>
        /// Validate character input to make capital letter.
        /// </summary>
        /// <param name="text">Full string of text.</param>
        /// <param name="charIndex">Index for character.</param>
        /// <param name="addedChar">Current character input.</param>
        /// <returns>Current character output.</returns>
        public override char Validate(string text, int charIndex, char addedChar)
        {
            // Apply inner validation rules.
            addedChar = base.Validate(text, charIndex, addedChar);
            // Inner validators run first, so this converts whatever they return, including a zero
            // char.
            return ConvertToUpper(addedChar);
        }

        private char ConvertToUpper(char addedChar)
        {
            // Uses the current culture's upper-casing and keeps only the first char when the
            // result is longer.
            return addedChar.ToString().ToUpper()[0];
        }
    }
}
