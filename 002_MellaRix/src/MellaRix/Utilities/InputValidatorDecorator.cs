namespace MellaRix.Utilities
{
    /// <summary>
    /// A superclass for Input Validators that defines a constructor.
    /// </summary>
    public abstract class InputValidatorDecorator : IInputValidator
    {
        #region Private Fields

        /// <summary>
        /// The inner input validator.
        /// </summary>
        private IInputValidator _inner;

        #endregion
        
        #region Ctors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="InputValidatorDecorator"/> class.
        /// </summary>
        protected InputValidatorDecorator()
        {
            // placeholder for unit testing
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="InputValidatorDecorator"/> class
        /// executes inner decorators before this decorator
        /// evaluates a character sent from a text validator component.
        /// </summary>
        /// <param name="inner">Validation input.</param>
        protected InputValidatorDecorator(IInputValidator inner)
        {
            // Null is allowed; Validate then passes the character through unchanged.
            _inner = inner;
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Validate character input.
        /// </summary>
        /// <param name="text">Full string of text.</param>
        /// <param name="charIndex">Index for character.</param>
        /// <param name="addedChar">Current character input.</param>
        /// <returns>Current character output.</returns>
        public virtual char Validate(string text, int charIndex, char addedChar)
        {
            // Decorators chain here: each subclass calls this first, so the innermost rule applies
            // first.
            if (_inner != null)
            {
                return _inner.Validate(text, charIndex, addedChar);
            }

            // With no inner validator, the character comes back unchanged.
            return addedChar;
        }

        #endregion
    }
}
