using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Hack_1B2
{
    /// <summary>
    /// Reads and writes map files, each plain XML of a list of MapSave, one per layer. Files are
    /// named relative to the working directory.
    /// </summary>
    class MapManager
    {
        private static XmlSerializer Serializer = new XmlSerializer(typeof(List<MapSave>));
        private TextureList<string, string> FactoryTextures = new TextureList<string, string>();

        public void LoadMap(ContentManager content, ref List<Map> maps, string file)
        {
            foreach (MapSave save in ReadMap(file))
                maps.Add(BuildMap(content, new Map(), save));
        }

        /// <summary>
        /// The editor works on the map its Save writes, which initMapSave names Map01.
        /// </summary>
        public void LoadMap(ContentManager content, ref List<EditingMap> maps, GameEditor2D editor)
        {
            foreach (MapSave save in ReadMap("Map01.xml"))
                maps.Add(BuildMap(content, new EditingMap(editor), save));
        }

        public void SaveMap(List<MapSave> maps)
        {
            using (StreamWriter writer = new StreamWriter(maps[0].MapName + ".xml"))
                Serializer.Serialize(writer, maps);
        }

        private List<MapSave> ReadMap(string file)
        {
            using (StreamReader reader = new StreamReader(file))
                return (List<MapSave>)Serializer.Deserialize(reader);
        }

        /// <summary>
        /// Sprites become the layer's texture pool; a sprite with no file takes its path from
        /// TextureList. Components are placed at their centre points with their sprite's texture.
        /// </summary>
        private T BuildMap<T>(ContentManager content, T map, MapSave save) where T : Map
        {
            map.MapName = save.MapName;
            map.t2dCurrentBackground = content.Load<Texture2D>("Content/" + save.MapBackground);
            foreach (Sprites sprite in save.Sprites)
            {
                string file = sprite.File == "" ? FactoryTextures.Texture(sprite.Name) : sprite.File;
                map.AddTexture(new AnimatedTexture(content, sprite.Name, file, sprite.Frames, sprite.Depth));
            }
            foreach (MapComponents component in save.Components)
            {
                map.AddComponent(new inGameComponent(component.Name, map.TexturePool(component.Name).Texture,
                    new Vector2(component.X, component.Y), component.Type, component.State, component.Colour));
            }
            return map;
        }
    }

    /// <summary>
    /// One layer of a map file.
    /// </summary>
    public class MapSave
    {
        public string MapName;
        public string MapBackground;
        public List<Sprites> Sprites = new List<Sprites>();
        public List<MapComponents> Components = new List<MapComponents>();

        public void addsprite(Sprites sprite)
        {
            Sprites.Add(sprite);
        }

        public void addcomponent(MapComponents component)
        {
            Components.Add(component);
        }
    }

    public class Sprites
    {
        public string Name;
        public string File;
        public int Frames;
        public int Depth;

        public Sprites()
        {
        }

        public Sprites(string name, string file, int frames, int depth)
        {
            Name = name;
            File = file;
            Frames = frames;
            Depth = depth;
        }
    }

    public class MapComponents
    {
        public string Name;
        public float X;
        public float Y;
        public ComponentClassTypeEnum Type;
        public ComponentStateEnum State;
        public Color Colour;

        public MapComponents()
        {
        }

        public MapComponents(string name, float x, float y, ComponentClassTypeEnum type, ComponentStateEnum state, Color colour)
        {
            Name = name;
            X = x;
            Y = y;
            Type = type;
            State = state;
            Colour = colour;
        }
    }
}
