// Stands in for Unity's engine (UnityEngine): TextAsset, Texture, Texture2D, AudioClip, AudioSource, AudioListener
// and BoxCollider, written from the project's callers. There is no renderer and no sound: ReadPixels reads a blank
// (black) screen, EncodeToPNG makes a real PNG file of the texture, and an AudioSource plays for its clip's length of
// game time (a placeholder clip is 1 s long) or on and on when it loops.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only three formats exist here, with Unity's numbers, while Unity's TextureFormat has many
    /// more.
    /// </summary>
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public byte[] bytes { get { return m_bytes; } }

        // UTF-8, without a byte order mark
        public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public class Texture2D : Texture
    {
        readonly bool m_alpha;
        readonly byte[] m_pixels;   // RGBA, bottom row first as Unity keeps them

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipmap is ignored in this stub. Unity creates mipmap levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            // a PNG needs at least one pixel each way
            m_width = Math.Max(1, width);
            m_height = Math.Max(1, height);
            m_alpha = format != TextureFormat.RGB24;
            m_pixels = new byte[m_width * m_height * 4];
        }

        // the screen is blank: the rectangle reads as opaque black
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = Math.Max(0, destY); y < Math.Min(m_height, destY + (int)source.height); y++)
            {
                for (int x = Math.Max(0, destX); x < Math.Min(m_width, destX + (int)source.width); x++)
                {
                    int i = (y * m_width + x) * 4;
                    m_pixels[i] = m_pixels[i + 1] = m_pixels[i + 2] = 0;
                    m_pixels[i + 3] = 255;
                }
            }
        }

        /// <summary>
        /// Empty in this stub, because the pixels live only in the array. Unity's Apply uploads
        /// changed pixels to the graphics card.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            int channels = m_alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            for (int y = m_height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_width; x++)
                    raw.Write(m_pixels, (y * m_width + x) * 4, channels);
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                raw.WriteTo(zs);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)m_width);
            BigEndian(header, 4, (uint)m_height);
            header[8] = 8;                              // bits per channel
            header[9] = (byte)(m_alpha ? 6 : 2);        // RGBA or RGB
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            BigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        // CRC-32 (ISO 3309) as PNG wants it
        static uint Crc(uint crc, byte[] b, int at, int count)
        {
            for (int i = at; i < at + count; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }

    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    /// <summary>
    /// No members here, unlike Unity's AudioListener, which has static volume and pause settings.
    /// </summary>
    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_clip;
        [SerializeField]
        bool m_loop;
        [SerializeField]
        float m_volume = 1f;
        bool m_playing;
        double m_startTime;

        // a new clip stops the one playing
        public AudioClip clip
        {
            get { return m_clip; }
            set
            {
                if (!ReferenceEquals(value, m_clip))
                    m_playing = false;
                m_clip = value;
            }
        }

        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_clip == null || !isActiveAndEnabled)
                    return false;
                return m_loop || Engine.s_time < m_startTime + m_clip.length - 1e-6;
            }
        }

        public void Play()
        {
            m_playing = m_clip != null;
            m_startTime = Engine.s_time;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    public class Collider : Component
    {
        internal bool m_enabled = true;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        Vector3 m_center;
        [SerializeField]
        Vector3 m_size = Vector3.one;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_size; } set { m_size = value; } }
    }
}
