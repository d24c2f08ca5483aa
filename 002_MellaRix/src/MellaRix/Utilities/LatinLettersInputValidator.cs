namespace MellaRix.Utilities
{
    /// <summary>
    /// Validate latin letters input.
    /// </summary>
    public class LatinLettersInputValidator : InputValidatorDecorator
    {
        #region Constructors
        
        /// <summary>
        /// Empty character.
        /// </summary>
        private const char EMTPY_CHAR = (char)0;

        /// <summary>
        /// Initializes a new instance of the <see cref="LatinLettersInputValidator"/> class
        /// to initially validate character input.
        /// </summary>
        public LatinLettersInputValidator()
        {
            // place holder for unit testing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LatinLettersInputValidator"/> class
        /// executes inner decorators before the initial character evaluation is done.
        /// </summary>
        /// <param name="inner">Validation input.</param>
        public LatinLettersInputValidator(IInputValidator inner) :
            base(inner)
        {
            // place holder for unit testing
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check latin letters.
        /// </summary>
        /// <param name="text">Full string of text.</param>
        /// <param name="charIndex">Index for character.</param>
        /// <param name="addedChar">Current character input.</param>
        /// <returns>Current character output.</returns>
        public override char Validate(string text, int charIndex, char addedChar)
        {
            // Apply inner validation rules.
            addedChar = base.Validate(text, charIndex, addedChar);

            // Then check only latin characters.
            if (IsLatinLetter(addedChar))
            {
                // Only ASCII A–Z and a–z pass; accented letters are rejected.
                return addedChar;
            }
            else
            {
                // Rejected input becomes char zero, which callers take as "no character".
                return EMTPY_CHAR;
            }
        }
        
        #endregion

        #region Helper Methods

        /// <summary>
        /// Determines whether a character is a latin letter.
        /// </summary>
        /// <param name="c">character input.</param>
        /// <returns>Is latin character.</returns>
        private static bool IsLatinLetter(char c)
        {
            // Range checks on char codes, without culture rules.
            return c >= 'a' && c <= 'z' || (c >= 'A' && c <= 'Z');
        }

        #endregion
    }
}
