/*
 * Draws an elliptical arc as straight lines between rounded points on the ellipse inside the given
 * rectangle: DrawArc steps the angle, and GetEllipsePoint turns each angle into a point.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZalroVik
{
	public static class GraphicsExtension
	{
		public static void DrawArc(this Graphics g, Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
		{
			int degreesPerSegment = 5;
			// A 90° sweep gives ceil(18)+1 = 19 segments of about 4.74°; any negative sweep falls
			// below 3 and is raised to 3.
			int segments = Convert.ToInt32(Math.Ceiling(sweepAngle / (float)degreesPerSegment)) + 1;
			segments = ((segments < 3) ? 3 : segments);
			Point point = GetEllipsePoint(x, y, width, height, startAngle);
			double step = sweepAngle / segments;
			for (int i = 1; i < segments; i++)
			{
				Point ellipsePoint = GetEllipsePoint(x, y, width, height, (float)((double)startAngle + step * (double)i));
				g.DrawLine(pen, point.X, point.Y, ellipsePoint.X, ellipsePoint.Y);
				point = ellipsePoint;
			}
			Point endPoint = GetEllipsePoint(x, y, width, height, startAngle + sweepAngle);
			g.DrawLine(pen, point.X, point.Y, endPoint.X, endPoint.Y);
		}

		private static Point GetEllipsePoint(float x, float y, float width, float height, float angle)
		{
			// Center plus cos·width/2 and sin·height/2: angle 0 is the right edge, and y grows
			// downward, so angles run clockwise.
			return new Point(Convert.ToInt32((Math.Cos((double)ToRadians(angle)) * (double)width + (double)(2f * x) + (double)width) / 2.0), Convert.ToInt32((Math.Sin((double)ToRadians(angle)) * (double)height + (double)(2f * y) + (double)height) / 2.0));
		}

		private static float ToRadians(float angleInDegrees)
		{
			return (float)((double)angleInDegrees * Math.PI / 180.0);
		}
	}
}
