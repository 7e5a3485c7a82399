using System;

namespace ClickableTextBox
{
    /// <summary>
    /// A TextButton that raises Clicked when it is pressed.
    /// </summary>
    public class ClickableTextBox : TextButton
    {
        public delegate void onClick(object sender, EventArgs e);
        public event onClick Clicked;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Clicked != null)
                Clicked(this, e);
        }
    }
}
