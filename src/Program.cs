/*
 * Reads every *.in file in a folder, each giving a board width, height and mode and then tile
 * kinds with a color, a size and a count, and for mode P writes a .24 file packing those tiles
 * onto as many W by H boards as needed. Tiles are first ordered by area, largest first. Boards are
 * filled by sweeping cells, placing at each empty cell the first tile that fits, upright or
 * rotated, and starting a fresh board when a sweep can place nothing more.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace generovani
{
    /// <summary>
    /// One tile kind; count is the number still unplaced and drops by one as each copy lands on a
    /// board.
    /// </summary>
    class kostka
    {
        public int X, Y;
        public char color;
        public int count;

        public kostka(int X, int Y, char color, int count)
        {
            this.X = X;
            this.Y = Y;
            this.color = color;
            this.count = count;
        }
    }
    class Program
    {
        static void Main(string[] args)
        {
            string folder = "";
            // Without an argument the folder is read from the console.
            if (args.Length < 1)
            {
                Console.WriteLine("(zadejte adresář)");
                Console.WriteLine("('c:\\vzorova_zadani' na původním stroji)");
                folder = Console.ReadLine();
            }
            else
                folder = args[0];
            // GetFiles needs only the folder, but the trailing separator is also used when
            // building outpath.
            if (!folder.EndsWith(Path.DirectorySeparatorChar))
                folder += Path.DirectorySeparatorChar;
            DirectoryInfo dir = new DirectoryInfo(folder);
            FileInfo[] infos = dir.GetFiles("*.in", SearchOption.TopDirectoryOnly);
            foreach (FileInfo nfo in infos)
            {
                string txt = File.ReadAllText(nfo.FullName);
                // Splitting on both characters leaves an empty entry between each \r and \n;
                // those, and the cleared header, are skipped below.
                string[] lines = txt.Split(new char[] { '\r', '\n' });
                // Tabs become spaces, and the two pair replacements shrink runs of up to four
                // spaces to one, e.g. four become two and then one, while five become three and
                // then two.
                string[] size = lines[0].Replace("\t", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                // Blanked so the tile loop skips the header.
                lines[0] = "";
                int W = int.Parse(size[0]);
                int H = int.Parse(size[1]);
                string mode = size[2];
                List<int> kostky = new List<int>();
                List<kostka> kst = new List<kostka>();
                foreach (string line in lines)
                {
                    if (line == "")
                        continue;
                    string nline = line.Replace("  ", " ").Replace("  ", " ");
                    string[] nl = nline.Split(' ');
                    char color = char.Parse(nl[0]);
                    // A size such as 3x2 or 3X2 gives X = 3 and Y = 2.
                    string[] size_k = nl[1].Split(new char[] { 'X', 'x'});
                    int sizeX = int.Parse(size_k[0]);
                    int sizeY = int.Parse(size_k[1]);
                    int count = int.Parse(nl[2]);
                    kst.Add(new kostka(sizeX, sizeY, color, count));
                    // kostky runs parallel to kst, index for index, holding each tile's area for
                    // the ordering step.
                    kostky.Add(sizeX * sizeY);
                }
                List<kostka> kst_sorted = new List<kostka>();
                // Selection by largest remaining area, with used entries set to -1; strict > keeps
                // the earlier tile on ties, and tiles of area 0 are never picked, e.g. areas 6, 4,
                // 6 give the order 0, 2, 1.
                while (true)
                {
                    int idx = -1;
                    int max = 0;
                    for (int i = 0; i < kostky.Count; i++)
                    {
                        int cur = kostky[i];
                        if (cur > max)
                        {
                            max = cur;
                            idx = i;
                        }
                    }
                    if (idx == -1)
                        break;
                    kst_sorted.Add(kst[idx]);
                    kostky[idx] = -1;
                }
                // The output name swaps .in for .24, and the output starts with the same header
                // line.
                string outpath = folder + nfo.Name.Replace(".in", ".24"), outtxt = W + " " + H + " " + mode + "\n";
                if (mode == "P")
                {
                    // map[i, j] marks a used cell, i along the width and j along the height; one
                    // array serves every board number it.
                    bool[,] map = new bool[W, H];
                    int cnt = 0, it = 1;
                    do
                    {
                        cnt = 0;
                        bool insert = false;
                        for(int i = 0; i < W; i++)
                        {
                            for(int j = 0; j < H; j++)
                            {
                                if(!map[i, j])
                                {
                                    insert = true;
                                    // sizeK and sizeM are the free runs from (i, j) along row j
                                    // and along column i, up to the first used cell or the edge;
                                    // only these two lines are checked.
                                    int sizeK = 0, sizeM = 0;
                                    for (int k = i; k < W; k++)
                                        if (map[k, j])
                                        {
                                            sizeK = k - i;
                                            break;
                                        }
                                    for (int m = j; m < H; m++)
                                        if (map[i, m])
                                        {
                                            sizeM = m - j;
                                            break;
                                        }
                                    // Since map[i, j] is free, a hit always gives a positive run,
                                    // so 0 means no used cell was found.
                                    if (sizeK == 0)
                                        sizeK = W - i;
                                    if (sizeM == 0)
                                        sizeM = H - j;
                                    int k2 = 0;
                                    bool end = false;
                                    // Skips tiles with none left or that fit neither way; stepping
                                    // past the last tile throws inside the try, leaving nd false,
                                    // which ends the search and the j loop, so the sweep moves on
                                    // to the next i.
                                    while (kst_sorted[k2].count == 0 || ((kst_sorted[k2].X > sizeK || kst_sorted[k2].Y > sizeM) && (kst_sorted[k2].X > sizeM || kst_sorted[k2].Y > sizeK)))
                                    {
                                        k2++;
                                        bool nd = false;
                                        try
                                        {
                                            if (kst_sorted[k2] != null)
                                                nd = true;
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (!nd)
                                        {
                                            end = true;
                                            break;
                                        }
                                    }
                                    if (end)
                                        break;
                                    // Upright: X spans i and Y spans j.
                                    if (kst_sorted[k2].X <= sizeK && kst_sorted[k2].Y <= sizeM)
                                    {
                                        kst_sorted[k2].count--;
                                        for (int a = 0; a < kst_sorted[k2].X; a++)
                                        {
                                            for (int b = 0; b < kst_sorted[k2].Y; b++)
                                                map[i + a, j + b] = true;
                                        }
                                        cnt++;
                                        // Output gives j+1, then i+1, and the size as j-extent by
                                        // i-extent, so an upright 3x2 tile prints as 2x3.
                                        outtxt += it + " " + (j + 1) + " " + (i + 1) + " " + kst_sorted[k2].color + " " + kst_sorted[k2].Y + "x" + kst_sorted[k2].X + "\n";
                                    }
                                    else if (kst_sorted[k2].X <= sizeM && kst_sorted[k2].Y <= sizeK)
                                    {
                                        // Rotated: Y spans i and X spans j, so the size prints as
                                        // X by Y.
                                        kst_sorted[k2].count--;
                                        for (int a = 0; a < kst_sorted[k2].Y; a++)
                                        {
                                            for (int b = 0; b < kst_sorted[k2].X; b++)
                                                map[i + a, j + b] = true;
                                        }
                                        cnt++;
                                        outtxt += it + " " + (j + 1) + " " + (i + 1) + " " + kst_sorted[k2].color + " " + kst_sorted[k2].X + "x" + kst_sorted[k2].Y + "\n";
                                    }
                                }
                            }
                        }
                        // A full sweep with no free cell means the board is full, and a sweep that
                        // places nothing on a used board (the first tile always lands at 0,0) means
                        // its gaps are too small. The next board starts, and cnt is raised so the
                        // do-while runs again.
                        if (!insert || (cnt == 0 && map[0, 0]))
                        {
                            // E.g. once all tiles are used, a sweep on a used board starts board
                            // it+1, and the next sweep places nothing with map[0, 0] false, so the
                            // loop stops.
                            it++;
                            cnt++;
                            for (int i = 0; i < W; i++)
                                for (int j = 0; j < H; j++)
                                    map[i, j] = false;
                        }
                    }
                    while (cnt > 0);
                    // Only mode P writes a file.
                    File.WriteAllText(outpath, outtxt);
                }
            }
        }
    }
}
