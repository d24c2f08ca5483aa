/*
 * Expands triangle strips and fans into flat index lists of three ints per triangle, converting
 * each UInt32 with Convert.ToInt32. Both give length minus two triangles.
 */
using System;

namespace CAD2VR.CADImport.Conversion
{
	public static class TriangleConverter
	{
		public static int[] StripToList(UInt32[] strip)
		{
			int[] triangles = new int[(strip.Length - 2) * 3];

			for (int i = 0; i < strip.Length - 2; i++)
			{
				int index = i * 3;

				// Odd strip triangles swap their last two indices to keep the winding of their
				// neighbours: strip 0,1,2,3 gives 0,1,2 then 1,3,2.
				if ((i % 2) == 0)
				{
					triangles[index    ] = Convert.ToInt32(strip[i    ]);
					triangles[index + 1] = Convert.ToInt32(strip[i + 1]);
					triangles[index + 2] = Convert.ToInt32(strip[i + 2]);
				}
				else
				{
					triangles[index    ] = Convert.ToInt32(strip[i    ]);
					triangles[index + 1] = Convert.ToInt32(strip[i + 2]);
					triangles[index + 2] = Convert.ToInt32(strip[i + 1]);
				}
			}

			return triangles;
		}

		public static int[] FanToList(UInt32[] fan)
		{
			int[] triangles = new int[(fan.Length - 2) * 3];

			for (int i = 1; i < fan.Length - 1; i++)
			{
				int index = (i - 1) * 3;

				// Every fan triangle starts at fan[0]: fan 0,1,2,3 gives 0,1,2 then 0,2,3.
				triangles[index    ] = Convert.ToInt32(fan[0]);
				triangles[index + 1] = Convert.ToInt32(fan[i    ]);
				triangles[index + 2] = Convert.ToInt32(fan[i + 1]);
			}

			return triangles;
		}
	}
}
