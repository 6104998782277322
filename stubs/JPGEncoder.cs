// Stand-in for the outside JPEG encoder script: a real JPEG of the texture's pixels, handed on to
// BitMiracle.LibJpeg.NET.
using System.IO;
using BitMiracle.LibJpeg;
using UnityEngine;

public class JPGEncoder
{
	Texture2D m_Texture;
	float m_fQuality;
	byte[] m_Bytes;

	public JPGEncoder(Texture2D texture, float quality)
	{
		m_Texture = texture;
		m_fQuality = quality;
	}

	// Texture rows run bottom up, JPEG rows top down.
	public void doEncoding()
	{
		Color[] pixels = m_Texture.GetPixels();
		SampleRow[] rows = new SampleRow[m_Texture.height];
		for (int y = 0; y < m_Texture.height; ++y)
		{
			byte[] row = new byte[m_Texture.width * 3];
			for (int x = 0; x < m_Texture.width; ++x)
			{
				Color color = pixels[(m_Texture.height - 1 - y) * m_Texture.width + x];
				row[x * 3] = (byte)(Mathf.Clamp(color.r, 0, 1) * 255);
				row[x * 3 + 1] = (byte)(Mathf.Clamp(color.g, 0, 1) * 255);
				row[x * 3 + 2] = (byte)(Mathf.Clamp(color.b, 0, 1) * 255);
			}
			rows[y] = new SampleRow(row, m_Texture.width, 8, 3);
		}
		using (JpegImage image = new JpegImage(rows, Colorspace.RGB))
		using (MemoryStream stream = new MemoryStream())
		{
			image.WriteJpeg(stream, new CompressionParameters { Quality = (int)m_fQuality });
			m_Bytes = stream.ToArray();
		}
	}

	public byte[] GetBytes()
	{
		return m_Bytes;
	}
}
