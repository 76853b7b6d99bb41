/*
 * Builds a fixed, ordered table of default gas entries and returns it as a list of
 * FavoriteSourceData that all share one bulb index. Each entry has an eight-character name and
 * three response factors. GetSiriusDefaultGases allocates fresh storage and then runs
 * SaveSiriusDefaultGases, which calls MemoryProgRFDefault once per gas and threads a running index
 * through every call, so entries are numbered from zero in call order. Between groups of calls,
 * MemoryEEPROMWrite records in a five-slot array the index of the last entry added so far. Both
 * helpers write into fields that only GetSiriusDefaultGases creates, so they must run after it.
 */
using System;
using System.Collections.Generic;
using Elronex.Stellar.Data;

namespace Elronex.Link.Elronex.Link.Storage
{
    /// <summary>
    /// Each call to GetSiriusDefaultGases rebuilds its results from scratch, so a list returned by
    /// an earlier call is not changed by a later one.
    /// </summary>
    public class SiriusDefaultGases
    {
        private const int NVPIDFAVRF0 = 0;
        private const int NVPIDFAVRF1 = 1;
        private const int NVPIDFAVRF2 = 2;
        private const int NVPIDFAVRF3 = 3;
        private const int NVPIDFAVRF4 = 4;

        /// <summary>
        /// Integer character codes that SaveSiriusDefaultGases passes one per letter to spell each
        /// gas name. A few also appear in the three response-factor positions, where only their
        /// numeric code counts.
        /// </summary>
        private const int A = 'A';
        private const int B = 'B';
        private const int C = 'C';
        private const int D = 'D';
        private const int E = 'E';
        private const int F = 'F';
        private const int G = 'G';
        private const int H = 'H';
        private const int I = 'I';
        private const int J = 'J';
        private const int K = 'K';
        private const int L = 'L';
        private const int M = 'M';
        private const int N = 'N';
        private const int O = 'O';
        private const int P = 'P';
        private const int Q = 'Q';
        private const int R = 'R';
        private const int S = 'S';
        private const int T = 'T';
        private const int U = 'U';
        private const int V = 'V';
        private const int W = 'W';
        private const int X = 'X';
        private const int Y = 'Y';
        private const int Z = 'Z';
        /// <summary>
        /// Pads names shorter than eight characters, so every name fills exactly eight positions.
        /// </summary>
        private const int SPACE = ' ';
        private const int ASCII_0 = '0';
        private const int ASCII_1 = '1';
        private const int ASCII_2 = '2';
        private const int ASCII_3 = '3';
        private const int ASCII_4 = '4';
        private const int ASCII_5 = '5';
        private const int ASCII_6 = '6';
        private const int ASCII_7 = '7';
        private const int ASCII_8 = '8';
        private const int ASCII_9 = '9';
        private const int ALPHASLASH = '/';

        /// <summary>
        /// Replaced by a new list on each GetSiriusDefaultGases call, and null until the first
        /// call. MemoryProgRFDefault appends to whichever list is current.
        /// </summary>
        List<FavoriteSourceData> SiriusDefaultGasesList;
        /// <summary>
        /// Five slots, indexed 0 to 4, each holding the index of the last gas entry added before a
        /// group boundary. A target outside 0 to 4 makes the array write throw.
        /// </summary>
        private int[] SiriusDefaultFavorites;

        /// <summary>
        /// Passed unchanged into every FavoriteSourceData created, so all entries built by one
        /// instance share the same bulb index.
        /// </summary>
        private int rfBulbIndex;

        /// <summary>
        /// Scales the integer response data: a raw 100 becomes 1.0 and a raw 136 becomes 1.36.
        /// </summary>
        private float RFBulbFactor = 0.01f;

        /// <summary>
        /// Only stores the bulb index; no list exists until GetSiriusDefaultGases is called.
        /// </summary>
        public SiriusDefaultGases(int rfBulbIndex)
        {
            this.rfBulbIndex = rfBulbIndex;
        }

        /// <summary>
        /// Allocation must come before SaveSiriusDefaultGases, because both helpers write into
        /// these fields and would hit a null reference otherwise. The returned list holds the
        /// entries in exactly the order the calls are made.
        /// </summary>
        public List<FavoriteSourceData> GetSiriusDefaultGases()
        {
            SiriusDefaultGasesList = new List<FavoriteSourceData>();

            // The favorites array is recreated as well, so its group markers always describe the
            // list being returned.
            SiriusDefaultFavorites = new int[5];

            SaveSiriusDefaultGases();

            return SiriusDefaultGasesList;
        }

        /// <summary>
        /// Mimics the Sirius functionality and puts default gases in a list to be sent to the device.
        /// </summary>
        private int MemoryProgRFDefault(int data, params int[] gasData)
        {
            // Protection to make sure we don't get too many parameters
            if (gasData.Length != 11)
                throw new Exception();

            // The name is built by appending eight character codes in order, spaces included. For
            // example, TURPS followed by three SPACE arguments gives an eight-character name
            // ending in three spaces.
            String gasname = "";
            try
            {
                // Only positions 0 to 7 are read here; the length check above guarantees that all
                // eleven values exist.
                for (int i = 0; i < 8; i++)
                    gasname += (char)gasData[i];

                int[] rfData = { gasData[8], gasData[9], gasData[10] };

                // The index is cast to byte, so it keeps its value only up to 255; the entries
                // written here use 0 to 100. Each raw value is multiplied by RFBulbFactor, so the
                // row 136, 94, 0 becomes factors 1.36, 0.94 and 0.
                SiriusDefaultGasesList.Add(new FavoriteSourceData(new ResponseFactor((byte)data, gasname, rfData[0] * RFBulbFactor, rfData[1] * RFBulbFactor, rfData[2] * RFBulbFactor), rfBulbIndex));
            }
            catch (Exception)
            {
                throw;
            }

            // Returns the next free index so that calls can be chained: a call given 5 adds entry
            // 5 and returns 6.
            return (data += 1);
        }

        /// <summary>
        /// Stores a group-end index into one favorites slot; target must be 0 to 4.
        /// </summary>
        private void MemoryEEPROMWrite(int target, int data)
        {
            try
            {
                SiriusDefaultFavorites[target] = data;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The order of the calls sets each entry's index. Reordering, inserting or removing a line
        /// shifts every later index and every group marker recorded after it. The method returns
        /// the number of entries added, which is 101.
        /// </summary>
        private int SaveSiriusDefaultGases()
        {
            // Indices start at zero, so after the first call datanum is 1 and datanum - 1 refers
            // to that first entry.
            int datanum = 0;

            // Fav 1
            datanum = MemoryProgRFDefault(datanum, I, S, O, B, U, T, Y, L, 100, 100, 100);
            // Written right after the first entry, so slot 4 holds 0, that entry's index.
            MemoryEEPROMWrite(4, datanum - 1);

            // Add gas to list to send
            datanum = MemoryProgRFDefault(datanum, V, Y, L, C, Y, H, E, X, I, 138, 0);
            datanum = MemoryProgRFDefault(datanum, V, N, Y, L, A, C, E, T, 136, 94, 0);
            datanum = MemoryProgRFDefault(datanum, V, N, L, Y, C, L, D, E, 0, 147, 0);
            datanum = MemoryProgRFDefault(datanum, T, U, R, P, S, SPACE, SPACE, SPACE, 12, 17, 0);
            datanum = MemoryProgRFDefault(datanum, T, O, L, U, E, N, E, SPACE, 62, ASCII_8, 0);

            // Fav 2
            MemoryEEPROMWrite(0, datanum - 1);
            // The write just above sets slot 0 to 5, the index of the last of the six entries
            // added before this group. The marker therefore points at the end of the previous
            // group, not at the start of this one.
            datanum = MemoryProgRFDefault(datanum, T, H, I, O, L, E, SPACE, SPACE, 41, ASCII_4, 0);
            datanum = MemoryProgRFDefault(datanum, T, H, 70, SPACE, SPACE, SPACE, SPACE, SPACE, 166, 147, 0);
            datanum = MemoryProgRFDefault(datanum, T, B, U, O, H, SPACE, SPACE, SPACE, 2370, 227, 0);
            datanum = MemoryProgRFDefault(datanum, T, B, U, M, R, C, A, P, 45, 36, 0);
            datanum = MemoryProgRFDefault(datanum, T, B, U, A, M, I, N, E, 42, 41, 0);
            datanum = MemoryProgRFDefault(datanum, S, T, Y, R, E, N, E, SPACE, 40, SPACE, 0);
            datanum = MemoryProgRFDefault(datanum, Q, U, N, O, L, I, N, E, 1420, ALPHASLASH, 0);
            datanum = MemoryProgRFDefault(datanum, P, Y, R, I, D, I, N, E, 60, ASCII_5, 0);
            datanum = MemoryProgRFDefault(datanum, P, Y, R, A, T, O, N, SPACE, 42, 36, 0);
            datanum = MemoryProgRFDefault(datanum, P, X, Y, L, E, N, E, SPACE, 41, ASCII_2, 0);
            datanum = MemoryProgRFDefault(datanum, P, R, O, P, L, Y, O, X, 0, 484, 0);
            datanum = MemoryProgRFDefault(datanum, P, R, O, P, E, N, O, L, 604, 181, 0);
            datanum = MemoryProgRFDefault(datanum, P, R, O, P, E, N, E, SPACE, 125, 106, 0);
            datanum = MemoryProgRFDefault(datanum, P, R, O, P, A, N, O, L, 0, 474, 0);
            datanum = MemoryProgRFDefault(datanum, P, H, O, S, P, H, I, N, 0, 264, 0);
            datanum = MemoryProgRFDefault(datanum, O, X, Y, L, E, N, E, SPACE, ASCII_3, 46, 0);
            datanum = MemoryProgRFDefault(datanum, O, C, T, A, N, E, SPACE, SPACE, 1170, 161, 0);
            datanum = MemoryProgRFDefault(datanum, M, X, Y, L, E, N, E, SPACE, P, P, 0);
            datanum = MemoryProgRFDefault(datanum, M, T, B, E, SPACE, SPACE, SPACE, SPACE, T, J, 0);
            datanum = MemoryProgRFDefault(datanum, M, S, T, Y, L, O, X, D, ASCII_0, 40, 0);
            datanum = MemoryProgRFDefault(datanum, M, I, B, K, SPACE, SPACE, SPACE, SPACE, L, A, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, P, R, Y, L, D, N, 122, 58, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, O, X, P, R, O, P, 189, Y, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, O, X, E, T, O, H, 0, 145, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, M, E, A, C, R, Y, 0, 94, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, K, SPACE, SPACE, SPACE, SPACE, SPACE, L, A, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, B, N, Z, O, T, E, 650, 188, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, B, N, Z, O, L, SPACE, 149, Q, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, A, M, I, N, E, SPACE, U, L, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, A, C, R, Y, L, T, 0, 309, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, A, C, E, T, SPACE, SPACE, 0, 547, 0);
            datanum = MemoryProgRFDefault(datanum, M, E, A, C, A, C, E, T, 123, W, 0);
            datanum = MemoryProgRFDefault(datanum, J, P, ASCII_8, SPACE, SPACE, SPACE, SPACE, SPACE, 104, 36, 0);

            // Fav 3
            MemoryEEPROMWrite(1, datanum - 1);
            // The write just above stores 38 in slot 1, the index of the last entry of the
            // preceding group.
            datanum = MemoryProgRFDefault(datanum, J, P, ASCII_5, SPACE, SPACE, SPACE, SPACE, SPACE, 104, 36, 0);
            datanum = MemoryProgRFDefault(datanum, J, P, ASCII_4, SPACE, SPACE, SPACE, SPACE, SPACE, 157, 103, 0);
            datanum = MemoryProgRFDefault(datanum, J, E, T, B, SPACE, SPACE, SPACE, SPACE, 157, 103, 0);
            datanum = MemoryProgRFDefault(datanum, J, E, T, A, ALPHASLASH, A, ASCII_1, SPACE, 104, 36, 0);
            // This repeats the name and raw data of the first entry, but it is still added as its
            // own entry with its own index; nothing rejects duplicate names.
            datanum = MemoryProgRFDefault(datanum, I, S, O, B, U, T, Y, L, 100, 100, 100);
            datanum = MemoryProgRFDefault(datanum, I, P, R, O, P, N, O, L, 0, 272, 0);
            datanum = MemoryProgRFDefault(datanum, I, P, R, O, E, T, H, R, H, 62, 0);
            datanum = MemoryProgRFDefault(datanum, I, P, H, O, R, N, E, SPACE, 21, 20, 0);
            datanum = MemoryProgRFDefault(datanum, I, O, C, T, A, N, E, SPACE, 275, 91, 0);
            datanum = MemoryProgRFDefault(datanum, I, B, U, T, A, N, O, L, 0, 524, 0);
            datanum = MemoryProgRFDefault(datanum, I, A, M, Y, A, C, E, T, 0, 165, 0);
            datanum = MemoryProgRFDefault(datanum, H, Y, D, R, A, Z, I, N, 778, 323, 0);
            datanum = MemoryProgRFDefault(datanum, H, E, X, A, N, E, SPACE, SPACE, 0, 288, 0);
            datanum = MemoryProgRFDefault(datanum, H, E, P, T, A, N, E, SPACE, 0, 201, 0);
            datanum = MemoryProgRFDefault(datanum, G, B, U, T, R, L, C, N, 0, 378, 0);
            datanum = MemoryProgRFDefault(datanum, G, A, S, O, L, I, N, E, 227, 121, 0);

            // Fav 4
            MemoryEEPROMWrite(2, datanum - 1);
            // The write just above stores 54 in slot 2, the index of the last entry before this
            // group.
            datanum = MemoryProgRFDefault(datanum, 70, U, E, L, O, I, L, ASCII_2, 146, P, 0);
            // Raw 3430 scales to a factor of 34.3; nothing limits the size of a raw value.
            datanum = MemoryProgRFDefault(datanum, E, T, O, X, I, D, E, SPACE, 0, 3430, 0);
            datanum = MemoryProgRFDefault(datanum, E, T, H, Y, L, E, N, E, 0, 630, 0);
            datanum = MemoryProgRFDefault(datanum, E, T, H, A, N, O, L, SPACE, 0, 925, 0);
            datanum = MemoryProgRFDefault(datanum, E, T, H, A, N, A, L, SPACE, 0, 457, 0);
            datanum = MemoryProgRFDefault(datanum, E, T, B, N, Z, E, SPACE, SPACE, 46, 43, 0);
            datanum = MemoryProgRFDefault(datanum, E, T, A, N, O, N, E, SPACE, 136, N, 0);
            datanum = MemoryProgRFDefault(datanum, E, T, A, C, E, T, SPACE, SPACE, 0, 285, 0);
            datanum = MemoryProgRFDefault(datanum, E, A, A, SPACE, SPACE, SPACE, SPACE, SPACE, 102, B, 0);
            datanum = MemoryProgRFDefault(datanum, D, M, 70, SPACE, SPACE, SPACE, SPACE, SPACE, 60, 46, 0);
            datanum = MemoryProgRFDefault(datanum, D, M, A, SPACE, SPACE, SPACE, SPACE, SPACE, 63, ALPHASLASH, 0);
            datanum = MemoryProgRFDefault(datanum, D, I, O, X, A, N, E, SPACE, 135, 106, 0);
            datanum = MemoryProgRFDefault(datanum, D, I, M, E, O, X, M, E, 0, 163, 0);
            datanum = MemoryProgRFDefault(datanum, D, I, E, T, A, M, N, E, 30, 31, 0);
            datanum = MemoryProgRFDefault(datanum, D, I, E, S, E, L, ASCII_4, SPACE, 146, P, 0);
            datanum = MemoryProgRFDefault(datanum, D, I, E, S, L, ASCII_2, SPACE, SPACE, 146, P, 0);
            datanum = MemoryProgRFDefault(datanum, D, I, E, S, E, L, SPACE, SPACE, 146, P, 0);
            datanum = MemoryProgRFDefault(datanum, D, E, C, A, N, E, SPACE, SPACE, 267, W, 0);
            datanum = MemoryProgRFDefault(datanum, C, Y, C, H, E, X, O, N, 26, 27, 0);
            datanum = MemoryProgRFDefault(datanum, C, Y, C, H, E, X, A, N, 288, 117, 0);
            datanum = MemoryProgRFDefault(datanum, C, U, M, E, N, E, SPACE, SPACE, ASCII_6, ASCII_6, 0);
            datanum = MemoryProgRFDefault(datanum, C, L, B, N, Z, E, SPACE, SPACE, 34, 36, 0);
            datanum = MemoryProgRFDefault(datanum, C, L, ASCII_4, E, T, SPACE, SPACE, SPACE, 64, ASCII_1, 0);
            datanum = MemoryProgRFDefault(datanum, C, L, ASCII_3, E, T, L, SPACE, SPACE, 44, 36, 0);
            datanum = MemoryProgRFDefault(datanum, C, L, ASCII_2, E, T, H, N, SPACE, 42, 37, 0);
            datanum = MemoryProgRFDefault(datanum, B, U, T, A, N, O, N, E, L, 70, 0);
            datanum = MemoryProgRFDefault(datanum, B, U, T, A, N, O, L, SPACE, 0, 230, 0);
            datanum = MemoryProgRFDefault(datanum, B, U, T, A, D, I, E, N, A, 63, 0);
            datanum = MemoryProgRFDefault(datanum, B, T, Y, L, A, C, E, T, 0, 222, 0);
            datanum = MemoryProgRFDefault(datanum, B, T, O, X, E, T, O, H, 146, P, 0);
            datanum = MemoryProgRFDefault(datanum, B, R, M, E, T, H, A, N, 0, 140, 0);
            datanum = MemoryProgRFDefault(datanum, B, E, N, Z, E, N, E, SPACE, ASCII_8, ASCII_5, 0);

            // Fav 5
            MemoryEEPROMWrite(3, datanum - 1);
            // The write just above stores 86 in slot 3, the index of the last entry before this
            // final group.
            datanum = MemoryProgRFDefault(datanum, A, R, S, I, N, E, SPACE, SPACE, 0, 271, 0);
            datanum = MemoryProgRFDefault(datanum, A, M, Y, L, A, C, E, T, 532, 165, 0);
            datanum = MemoryProgRFDefault(datanum, A, C, R, O, L, E, I, N, 0, 382, 0);
            datanum = MemoryProgRFDefault(datanum, A, C, R, L, C, A, C, D, 0, 763, 0);
            datanum = MemoryProgRFDefault(datanum, A, C, E, T, O, N, E, SPACE, 96, 112, 0);
            // Names may begin with digit characters; these are appended exactly like letters.
            datanum = MemoryProgRFDefault(datanum, ASCII_3, P, I, C, O, L, I, N, 42, 45, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_2, P, R, O, P, A, M, E, 61, ASCII_3, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_2, P, I, C, O, L, I, N, 59, 41, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_2, P, E, N, T, A, N, O, P, D, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_1, ASCII_3, ASCII_5, M, E, B, N, Z, 43, 37, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_1, ASCII_2, C, L, B, N, Z, SPACE, ASCII_9, 43, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_1, ASCII_2, B, R, E, T, H, N, 0, 1220, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_1, ASCII_2, ASCII_4, M, E, B, N, Z, ASCII_3, ASCII_0, 0);
            datanum = MemoryProgRFDefault(datanum, ASCII_1, ASCII_2, ASCII_3, M, E, B, N, Z, ASCII_5, 58, 0);

            // When every call above succeeds, this is 101, one past the last index used.
            return datanum;
        }
    }
}
