using System;
using System.Linq;
using System.Text;

namespace ThirdPartyTools
{
    /// <summary>
    /// C# 實作 SHA256
    /// </summary>
    public class SHA256
    {
        //初始化SHA256需要用的兩個陣列
        //初始的雜湊值
        private uint[] Value_H;
        //64個不同的 32-bit 常數
        private uint[] Value_K;

        public SHA256()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            Value_H = new uint[] { 0x6a09e667, 0xbb67ae85, 0x3c6ef372, 0xa54ff53a, 0x510e527f, 0x9b05688c, 0x1f83d9ab, 0x5be0cd19 };

            Value_K = new uint[] {
			0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
			0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
			0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc, 0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
			0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
			0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
			0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
			0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
			0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208, 0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2
            };
        }


        /// <summary>
        /// 7.向右旋轉
        /// </summary>
        private uint RotateRight(uint value, int count)
        {
            // Callers here pass counts from 2 to 25. For any count in 1..31 the two shifts cover
            // all 32 bits.
            return ((value >> count) | (value << (32 - count)));
        }


        /// <summary>
        /// 2.有做 And & 及 Not ~ 因此數值一定要是正整數
        /// </summary>
        private uint Ch(uint x, uint y, uint z)
        {
            return (x & y) ^ (~x & z);     //ch := (e and f) xor ((not e) and g);
        }


        /// <summary>
        /// 3
        /// </summary>
        private uint Maj(uint x, uint y, uint z)
        {
            return (x & y) ^ (x & z) ^ (y & z);//maj := (a and b) xor (a and c) xor (b and c);
        }

        /// <summary>
        /// 4
        /// </summary>
        private uint Sigma0(uint x)
        {
            return RotateRight(x, 2) ^ RotateRight(x, 13) ^ RotateRight(x, 22);
        }

        /// <summary>
        /// 5
        /// </summary>
        private uint Sigma1(uint x)
        {
            return RotateRight(x, 6) ^ RotateRight(x, 11) ^ RotateRight(x, 25);
        }

        /// <summary>
        /// 6
        /// </summary>
        private uint Gamma0(uint x)
        {
            return RotateRight(x, 7) ^ RotateRight(x, 18) ^ (x >> 3);
        }

        /// <summary>
        /// 7
        /// </summary>
        private uint Gamma1(uint x)
        {
            return RotateRight(x, 17) ^ RotateRight(x, 19) ^ (x >> 10);
        }

        /// <summary>
        /// 補足64位元單位做運算
        /// </summary>
        private void CompressBlock(byte[] block)
        {
            // 訊息排程（message schedule）
            uint[] W = new uint[64];

            // 參考wikipedia填寫W (t = 0 to 15)
            for (int t = 0; t < 16; t++)
            {
                // Each group of four bytes is read big-endian, so the first byte becomes the
                // highest byte of the word.
                W[t] = (uint)((block[t * 4] << 24) | (block[t * 4 + 1] << 16) | (block[t * 4 + 2] << 8) | block[t * 4 + 3]);
            }
            // 參考wikipedia填寫W (t = 16 to 63) 
            for (int t = 16; t < 64; t++)
            {
                uint gamma0 = Gamma0(W[t - 15]);
                uint gama1 = Gamma1(W[t - 2]);

                // W[t] := Gamma1(W[t - 2]) + W[t - 7] + Gamma0(W[t - 15]) + W[t - 16];
                W[t] = W[t - 16] + gamma0 + W[t - 7] + gama1;
            }


            // 初始化這個chunk的雜湊價值
            uint a = Value_H[0];
            uint b = Value_H[1];
            uint c = Value_H[2];
            uint d = Value_H[3];
            uint e = Value_H[4];
            uint f = Value_H[5];
            uint g = Value_H[6];
            uint h = Value_H[7];

            // 開始做加密
            for (int t = 0; t < 64; t++)
            {
                //T1 := h + Sigma1(e) + Ch(e, f, g) + Value_K[t] + W[t];
                uint sigma1 = Sigma1(e);
                uint ch = Ch(e, f, g);
                // uint arithmetic is unchecked by default, so these sums wrap modulo 2^32 instead
                // of throwing.
                uint T1 = h + sigma1 + ch + Value_K[t] + W[t];

                //T2 := Sigma0(a) + Maj(a, b, c);
                uint sigma0 = Sigma0(a);
                uint maj = Maj(a, b, c);
                uint T2 = sigma0 + maj;

                // All reads of a..h for T1 and T2 happen above, so this shift of the eight working
                // values can run top to bottom. e takes the old d and a takes T1 computed from the
                // old values.
                h = g;
                g = f;
                f = e;
                e = d + T1;
                d = c;
                c = b;
                b = a;
                a = T1 + T2;
            }

            // 加上原先的值
            Value_H[0] += a;
            Value_H[1] += b;
            Value_H[2] += c;
            Value_H[3] += d;
            Value_H[4] += e;
            Value_H[5] += f;
            Value_H[6] += g;
            Value_H[7] += h;
        }



        /// <summary>
        /// 雜湊入口
        /// </summary>
        public byte[] ComputeHash(byte[] message)
        {
            // State is reset on every call, so one instance can hash many messages in turn, but
            // two calls must not run at the same time because they share Value_H.
            Initialize();
            int unpad_bitlen = message.Length * 8;

            // Grow to 56 mod 64 so the 8 length bytes end the padded data on a 64-byte boundary.
            // For a 3-byte message padlen goes from 4 to 56, and the loop runs once over 64 bytes.
            // For a 56-byte message it goes from 57 to 120, giving two blocks.
            int padlen = message.Length + 1;
            while (padlen % 64 != 56)
            {
                padlen++;
            }

            // The array is padlen + 8 long, and its last 8 bytes hold the big-endian bit length.
            byte[] paddedChars = new byte[padlen + 8];

            Array.Copy(message, paddedChars, message.Length);
            // The 0x80 marker sits right after the message and before any zero padding.
            paddedChars[message.Length] = 0x80;

            // 因為此演算法最大支援為32bit , 不用考慮更大的可能
            paddedChars[padlen + 0] = 0;
            paddedChars[padlen + 1] = 0;
            paddedChars[padlen + 2] = 0;
            paddedChars[padlen + 3] = 0;

            paddedChars[padlen + 4] = (byte)(unpad_bitlen >> 24);
            paddedChars[padlen + 5] = (byte)(unpad_bitlen >> 16);
            paddedChars[padlen + 6] = (byte)(unpad_bitlen >> 8);
            paddedChars[padlen + 7] = (byte)(unpad_bitlen);

            // 演算次數
            for (int i = 0; i < (paddedChars.Length / 64); i++)
            {
                byte[] block = new byte[64];
                // paddedChars.Length is always a multiple of 64, so every block is full.
                Array.Copy(paddedChars, i * 64, block, 0, 64);

                CompressBlock(block);
            }

            byte[] hashvalue = new byte[32];

            for (int i = 0; i < Value_H.Length; i++)
            {
                // The 32-byte result is the eight words in order, each written most significant
                // byte first.
                byte[] hash = BitConverter.GetBytes(Value_H[i]);//BitConverter GetBytes return LSB first
                Array.Reverse(hash);//convert LSB first to MSB first
                Array.Copy(hash, 0, hashvalue, i * 4, 4);
            }

            return hashvalue;
        }
    }
}
