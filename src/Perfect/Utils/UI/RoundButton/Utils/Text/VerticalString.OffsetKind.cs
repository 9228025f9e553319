namespace Perfect.Utils.UI.RoundButton.Utils.Text {

    public partial class VerticalString {

        /// <summary>
        /// Which room CharacterOffset adds: Before a descender, After a tall character, or Both,
        /// as Length counts them.
        /// </summary>
        private enum OffsetKind {
            Before,
            After,
            Both
        }

    }

}
