/*
 * A clickable image: Update rebuilds its screen rectangle from position and size and tests the
 * pointer against it, and Draw stretches the texture over the rectangle from the last Update, so a
 * SetPosition shows only after the next Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Linq.Expressions;

namespace DeskWars
{
    public class Button
    {
        private readonly Texture2D texture;
        private Vector2 size;
        private Vector2 position;
        private Rectangle rectangle;
        public bool isClicked;
        
       
        private Color colour = new Color(255, 255, 255, 255);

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
                // Without a known screen name the size scales with the viewport, for example 1280
                // by 720 gives 160 by 60.
                size = new Vector2 (graphics.Viewport.Width/ 8, graphics.Viewport.Height/12);
            }
        }

        public void Update(MouseState mouse)
        {
            rectangle = new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y);
            // A 1-by-1 rectangle at the pointer turns the overlap test into a point-in-rectangle
            // check.
            Rectangle mouseRectangle = new Rectangle(mouse.X, mouse.Y, 1, 1);

            // isClicked stays true while the pointer is over the button, even after release, and
            // Update clears it only when the pointer leaves; Game1 clears it where a click changes
            // the screen.
            if (mouseRectangle.Intersects(rectangle))
            {
                if (mouse.LeftButton == ButtonState.Pressed)
                {
                    isClicked = true;
                }

            }
            else
            {
                isClicked= false;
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
