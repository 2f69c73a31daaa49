/*
 * A clickable rectangle whose size is picked once in the constructor from a screen name. Each
 * Update rebuilds the hit box from position and size and checks the mouse against it. Draw
 * stretches the texture over the box from the latest Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Test1
{
    class Button
    {
        Texture2D texture;
        readonly Vector2 size;
        Vector2 position;
        Rectangle rectangle;
        public bool isClicked;

        Color colour = new Color(255, 255, 255, 255);

        /// <summary>
        /// Any screen value other than "play" or "select", including the default empty string, uses
        /// an eighth of the viewport width by a twelfth of its height; e.g. 800x600 gives 100x50.
        /// </summary>
        public Button(Texture2D newTexture, GraphicsDevice graphics, string screen = "")
        {
            texture = newTexture;
            if (screen == "play")
            {
                size = new Vector2(110, 110);
            } 
            else if (screen == "select")
            {
                size = new Vector2(600, 360);
            } 
            else
            {
                size = new Vector2(graphics.Viewport.Width / 8, graphics.Viewport.Height / 12);
            }
        }
        public void Update(MouseState mouse)
        {
            // Because the box is rebuilt only here, a SetPosition call takes effect on the next
            // Update, and Draw before any Update uses a zero-size rectangle at the origin.
            rectangle = new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y);
            // A one-pixel rectangle at the cursor turns the overlap test into a point-in-rectangle
            // check.
            Rectangle mouseRectangle = new Rectangle(mouse.X, mouse.Y, 1, 1);

            // Once set, isClicked stays true while the cursor remains over the button, even after
            // release; Update clears it only when the cursor leaves, and Game1 where a click
            // changes the screen.
            if (mouseRectangle.Intersects(rectangle))
            {
                if (mouse.LeftButton == ButtonState.Pressed)
                {
                    isClicked = true;
                }
            } 
            else
            {
                isClicked = false;
            }
        }
        public void SetPosition(Vector2 newPosition)
        {
            position = newPosition;
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, rectangle, colour);
        }
    }
}
