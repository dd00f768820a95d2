/*
 * Holds shared screen state: sta is the current state and InsNo a set of cursor indices that the
 * shop code in Item reads and writes each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace GARVORO
{
    public class cIns
    {
        public int sta = 0;
        public int[] x0 = new int[] { 300, 47, 300, 568, 52, 468, 341 };
        public int[] y0 = new int[] { 372, 269, 146, 196, 64, 314, 348 };
        public int[] x1 = new int[] { 300, 0, 38, 324, 615 };
        public int[] y1 = new int[] { 472, 0, 89, 40, 89 };
        public int[] x2 = new int[] { 200, 200, 200 };
        public int[] y2 = new int[] { 400, 450, 500 };
        public int[] x3 = new int[] { 200, 200, 200 };
        public int[] y3 = new int[] { 400, 450, 500 };
        /// <summary>
        /// Eight slots; the shop uses slot 3 for the menu, 4 for the buy list and 5 for the sell
        /// list, and clears slot 2 when leaving.
        /// </summary>
        public int[] InsNo = new int[8];
    }
}
