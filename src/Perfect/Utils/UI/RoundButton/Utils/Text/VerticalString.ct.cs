namespace Perfect.Utils.UI.RoundButton.Utils.Text {

    public partial class VerticalString {

        /// <summary>
        /// Which room CharacterOffset adds: read before a descender, read1 after a tall
        /// character, read2 both, as Length counts them.
        /// </summary>
        private enum ct {
            read,
            read1,
            read2
        }

    }

}
