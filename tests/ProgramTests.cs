/*
 * Tests the tiling program end to end: each test writes an a.in file into a fresh temp folder,
 * runs the Program assembly's entry point on that folder, and checks the a.24 file it leaves
 * there. The first input line is echoed as the first output line.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace generovani
{
    public class ProgramTests
    {
        // Writes one .in file into a new folder, starts the program as it is started and returns the folder.
        static string Run(string input, bool prompt = false)
        {
            // A new GUID folder per run keeps repeated runs, such as the two in the first test,
            // from reading each other's files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.in"), input);
            string[] args = { folder };
            if (prompt)
            {
                // At the prompt the folder comes from standard input, so args is left empty.
                Console.SetIn(new StringReader(folder + "\n"));
                args = new string[0];
            }
            // The entry point is static, so the target is null, and the string array is passed as
            // its single argument.
            Assembly.Load("Program").EntryPoint.Invoke(null, new object[] { args });
            return folder;
        }

        [Fact]
        public void FolderArgumentWritesLayoutByAreaWithRotationOntoSecondBoard()
        {
            // A has count 2, B has count 3 and C has count 5, and the expected output has exactly
            // that many lines for each; B appears as 3x1 on board 2.
            string input = "4 3 P\nA 2x2 2\nB 1x3 3\nC 1x1 5\n";
            string expected = "4 3 P\n1 1 1 A 2x2\n1 3 1 B 1x3\n1 1 3 A 2x2\n1 3 4 C 1x1\n" +
                "2 1 1 B 3x1\n2 1 2 B 3x1\n2 1 3 C 1x1\n2 2 3 C 1x1\n2 3 3 C 1x1\n2 1 4 C 1x1\n";
            Assert.Equal(expected, File.ReadAllText(Path.Combine(Run(input), "a.24")));
            // Windows line endings give the same layout.
            Assert.Equal(expected, File.ReadAllText(Path.Combine(Run(input.Replace("\n", "\r\n")), "a.24")));
        }

        [Fact]
        public void FolderTypedAtPromptWritesLayout()
        {
            string folder = Run("2 2 P\nA 1x1 1\n", prompt: true);
            Assert.Equal("2 2 P\n1 1 1 A 1x1\n", File.ReadAllText(Path.Combine(folder, "a.24")));
        }

        [Fact]
        public void ModeOtherThanPWritesNoFile()
        {
            string folder = Run("2 2 Q\nA 1x1 1\n");
            Assert.False(File.Exists(Path.Combine(folder, "a.24")));
        }

        [Fact]
        public void TileThatFitsNoGapLeftStartsNextBoard()
        {
            // Two 2x2 tiles cannot share a 3x3 board, so the second one is placed at the same spot
            // on board 2.
            string folder = Run("3 3 P\nA 2x2 2\n");
            Assert.Equal("3 3 P\n1 1 1 A 2x2\n2 1 1 A 2x2\n", File.ReadAllText(Path.Combine(folder, "a.24")));
        }

        [Fact]
        public void TileLargerThanBoardIsLeftOutAndHeaderStays()
        {
            // The 3x3 tile fits no 2x2 board, so it gets no line, while B is still placed.
            string folder = Run("2 2 P\nA 3x3 1\nB 1x1 1\n");
            Assert.Equal("2 2 P\n1 1 1 B 1x1\n", File.ReadAllText(Path.Combine(folder, "a.24")));
        }
    }
}
