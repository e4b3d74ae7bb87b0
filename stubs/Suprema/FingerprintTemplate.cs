// Part of the stand-in for the Suprema fingerprint SDK, shared with the matcher stand-in server
// (stubs/Servers) so that a template made by the scanner stand-in matches there by the same rule.
// A template is the ridge orientation and its clarity in each cell of a 16 x 16 grid; two
// templates match when the orientations of the cells that both see clearly agree.
using System;

namespace Suprema
{
    internal static class FingerprintTemplate
    {
        public const int Grid = 16;
        public const float MatchScore = 80;
        public const int Size = 4 + Grid * Grid * 2;
        private const int ClearCell = 50;
        private const int AngleTolerance = 12;

        /// <summary>Contrast of a grey image from 0 (blank) to 100, from its standard deviation.</summary>
        public static int Quality(byte[] grey, int width, int height)
        {
            int count = width * height;
            if (grey == null || count <= 0 || grey.Length < count)
                return 0;
            double sum = 0, squares = 0;
            for (int i = 0; i < count; i++)
            {
                sum += grey[i];
                squares += grey[i] * grey[i];
            }
            double mean = sum / count;
            return (int)Math.Min(100, Math.Round(Math.Sqrt(Math.Max(0, squares / count - mean * mean))));
        }

        /// <summary>The template of a grey image, or null when it is too small for the grid. The
        /// enroll quality is the mean clarity of the cells, from 0 to 100.</summary>
        public static byte[] Extract(byte[] grey, int width, int height, out int enrollQuality)
        {
            enrollQuality = 0;
            int cellWidth = width / Grid, cellHeight = height / Grid;
            if (grey == null || cellWidth < 3 || cellHeight < 3 || grey.Length < width * height)
                return null;

            var template = new byte[Size];
            template[0] = (byte)'F';
            template[1] = (byte)'T';
            template[2] = Grid;
            template[3] = Grid;
            double claritySum = 0;
            for (int cell = 0; cell < Grid * Grid; cell++)
            {
                int left = cell % Grid * cellWidth, top = cell / Grid * cellHeight;
                double vx = 0, vy = 0, energy = 0;
                for (int y = Math.Max(1, top); y < Math.Min(height - 1, top + cellHeight); y++)
                {
                    for (int x = Math.Max(1, left); x < Math.Min(width - 1, left + cellWidth); x++)
                    {
                        int dx = Sobel(grey, width, x, y, 1, 0), dy = Sobel(grey, width, x, y, 0, 1);
                        vx += 2.0 * dx * dy;
                        vy += dx * dx - dy * dy;
                        energy += dx * dx + dy * dy;
                    }
                }
                double clarity = energy > 0 ? Math.Sqrt(vx * vx + vy * vy) / energy : 0;
                double angle = (Math.Atan2(vx, vy) * 90 / Math.PI + 180) % 180;
                template[4 + cell * 2] = (byte)((int)Math.Round(angle) % 180);
                template[5 + cell * 2] = (byte)Math.Round(clarity * 100);
                claritySum += clarity;
            }
            enrollQuality = (int)Math.Round(claritySum * 100 / (Grid * Grid));
            return template;
        }

        /// <summary>Share of the cells seen clearly in both templates whose orientations agree, from 0
        /// to 100; 0 when either is not a template or fewer than a quarter of the cells compare.</summary>
        public static float Similarity(byte[] first, int firstSize, byte[] second, int secondSize)
        {
            if (!IsTemplate(first, firstSize) || !IsTemplate(second, secondSize))
                return 0;
            int compared = 0, agreeing = 0;
            for (int cell = 0; cell < Grid * Grid; cell++)
            {
                if (first[5 + cell * 2] < ClearCell || second[5 + cell * 2] < ClearCell)
                    continue;
                compared++;
                int difference = Math.Abs(first[4 + cell * 2] - second[4 + cell * 2]);
                if (Math.Min(difference, 180 - difference) <= AngleTolerance)
                    agreeing++;
            }
            return compared < Grid * Grid / 4 ? 0 : agreeing * 100f / compared;
        }

        /// <summary>The Sobel derivative at (x, y) along the step (stepX, stepY).</summary>
        private static int Sobel(byte[] grey, int width, int x, int y, int stepX, int stepY)
        {
            int ahead = (y + stepY) * width + x + stepX, behind = (y - stepY) * width + x - stepX;
            int across = stepX == 1 ? width : 1;
            return grey[ahead - across] + 2 * grey[ahead] + grey[ahead + across] - grey[behind - across] - 2 * grey[behind] - grey[behind + across];
        }

        private static bool IsTemplate(byte[] template, int size)
        {
            return template != null && size >= Size && template.Length >= Size
                && template[0] == 'F' && template[1] == 'T' && template[2] == Grid && template[3] == Grid;
        }

        /// <summary>The stand-in's image file, written where the SDK writes WSQ: width and height as
        /// 32-bit little-endian numbers, then one grey byte a pixel.</summary>
        public static byte[] ToImageFile(byte[] grey, int width, int height)
        {
            var file = new byte[8 + width * height];
            BitConverter.GetBytes(width).CopyTo(file, 0);
            BitConverter.GetBytes(height).CopyTo(file, 4);
            Array.Copy(grey, 0, file, 8, width * height);
            return file;
        }

        /// <summary>The grey image of a file made by ToImageFile, or null when it is not one.</summary>
        public static byte[] FromImageFile(byte[] file, out int width, out int height)
        {
            width = height = 0;
            if (file == null || file.Length < 8)
                return null;
            width = BitConverter.ToInt32(file, 0);
            height = BitConverter.ToInt32(file, 4);
            if (width <= 0 || height <= 0 || (long)width * height != file.Length - 8)
                return null;
            var grey = new byte[width * height];
            Array.Copy(file, 8, grey, 0, grey.Length);
            return grey;
        }
    }
}
