/*
 * Holds a path's points and type bytes and serializes them by hand through ISerializable under the
 * keys "Points" and "Types".
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace DXFImport
{
    /// <summary>
    /// Klasse zur seriellisierung des GraphicsPath Objektes
    /// </summary>
    [Serializable]
    public class LayerGraphicsData : ISerializable
    {
        public PointF[] pathPoints;
        public byte[] pathTypes;

        public LayerGraphicsData()
        {
        }

        public LayerGraphicsData(SerializationInfo info, StreamingContext context)
        {
            // Any read error is swallowed, so either array can be left null.
            try
            {
                pathPoints = (PointF[])info.GetValue("Points", typeof(PointF[]));
                pathTypes = (byte[])info.GetValue("Types", typeof(byte[]));
            }
            catch (Exception)
            {
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must match the ones the deserializing constructor reads.
            info.AddValue("Points", pathPoints, typeof(PointF[]));
            info.AddValue("Types", pathTypes, typeof(byte[]));
        }
    }
}
