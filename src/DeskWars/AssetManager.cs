/*
 * Holds loaded textures, sound effects, fonts and songs in dictionaries keyed by name; each
 * constructor call stores itself in the static Instance, through which Player and Tower look
 * assets up by key.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

namespace DeskWars
{
    public class AssetManager
    {
        public static AssetManager Instance { get; private set; }

        public Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        public Dictionary<string, SoundEffect> soundEffects = new Dictionary<string, SoundEffect>();
        public Dictionary<string, SpriteFont> spriteFonts = new Dictionary<string, SpriteFont>();
        public Dictionary<string, Song> songs = new Dictionary<string, Song>();

        public AssetManager()
        {
            Instance = this;
        }
    }
}
