namespace IxmelorUtils
{
    /// <summary>
    /// Checks text that is to be used as a Windows path.
    /// </summary>
    public class IxmelorValidCharCheck
    {
        private const string InvalidPathCharacters = "<>\"|?*";

        /// <summary>
        /// Names the character that the last check refused.
        /// </summary>
        public string InvalidCharactersMsg { get; private set; }

        /// <summary>
        /// False when the text holds a character that a path can't hold or a wide character.
        /// </summary>
        public bool CheckValidAndWideCharacters(string text)
        {
            foreach (char character in text)
            {
                if (character < 0x20 || character > 0x7F || InvalidPathCharacters.IndexOf(character) >= 0)
                {
                    this.InvalidCharactersMsg = string.Format("The path holds the character '{0}' (U+{1:X4}), which is not allowed.", character, (int)character);
                    return false;
                }
            }
            return true;
        }
    }
}
