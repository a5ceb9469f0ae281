// Stand-in for Unity's Matrix4x4: a 4x4 transform matrix built from translation, rotation and scale.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		private float[] m;

		private float this[int row, int col]
		{
			// A default or new Matrix4x4 with no array reads as identity here, whereas Unity's
			// default matrix is all zeros.
			get { return m == null ? (row == col ? 1f : 0f) : m[row * 4 + col]; }
			set { if (m == null) m = Identity(); m[row * 4 + col] = value; }
		}

		private static float[] Identity() { return new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; }
		public static Matrix4x4 identity { get { return new Matrix4x4 { m = Identity() }; } }

		public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s)
		{
			Matrix4x4 result = identity;
			Vector3 x = r * new Vector3(s.x, 0, 0), y = r * new Vector3(0, s.y, 0), z = r * new Vector3(0, 0, s.z);
			for (int i = 0; i < 3; i++)
			{
				result[i, 0] = x[i];
				result[i, 1] = y[i];
				result[i, 2] = z[i];
				result[i, 3] = t[i];
			}
			return result;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 result = identity;
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++) sum += a[i, k] * b[k, j];
					result[i, j] = sum;
				}
			return result;
		}

		/// <summary>
		/// The bottom row is ignored here, with no divide by w, whereas Unity's MultiplyPoint does
		/// a full projective transform.
		/// </summary>
		public Vector3 MultiplyPoint(Vector3 p) { return MultiplyPoint3x4(p); }
		public Vector3 MultiplyPoint3x4(Vector3 p) { return MultiplyVector(p) + new Vector3(this[0, 3], this[1, 3], this[2, 3]); }
		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(this[0, 0] * v.x + this[0, 1] * v.y + this[0, 2] * v.z,
				this[1, 0] * v.x + this[1, 1] * v.y + this[1, 2] * v.z,
				this[2, 0] * v.x + this[2, 1] * v.y + this[2, 2] * v.z);
		}
	}
}
