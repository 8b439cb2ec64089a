/*
 * Encrypts and decrypts strings with Triple DES and returns Base64. The key comes from the
 * password doubled and UTF-8 encoded. Each byte is scrambled with a fixed-seed Random and folded
 * to the key size. The IV is built once in the static constructor the same way from a fixed
 * string. Fixed seeds make the same password give the same key, which lets 復号化する undo 暗号化する, so
 * the steps in the three public methods must stay identical.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace me.jp
{
    /// <summary>暗号化クラス</summary>
    class 暗号化
    {
        /// <summary>ivの文字列</summary>
        private static string ivString;
        
        /// <summary>ivのバイト配列</summary>
        private static byte[] iv;

        /// <summary>コンストラクタ</summary>
        private 暗号化() { }

        /// <summary>静的コンストラクタ</summary>
        static 暗号化() {
            ivString = "佐藤です。ブータンで頑張っています。ソースコードの解析は著作権法に違反しています。";
            
            iv = Encoding.UTF8.GetBytes(ivString);

            // Each byte is multiplied by the next random value and only the low 8 bits are kept.
            Random rdm = new Random(19770701);
            for (int i = 0; i < iv.Length; i++) {
                iv[i] = (byte)(iv[i] * rdm.Next());
            }
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            // Fits the scrambled bytes to the IV length, 8 bytes for Triple DES.
            iv = ResizeBytesArray(iv, tdes.IV.Length);
        }
        
        /// <summary>パスワードが使用可能か</summary>
        /// <param name="パスワード">調べるパスワード</param>
        /// <returns>使用可能の時はtrueを返す</returns>
        public static bool パスワードが使用可能かどうか(string パスワード) {
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();    
            byte[] key = Encoding.UTF8.GetBytes(パスワード + パスワード);

            Random rdm = new Random(19651212);
            for (int i = 0; i < key.Length; i++) {
                key[i] = (byte)(key[i] * rdm.Next());
            }
            
            key = ResizeBytesArray(key, tdes.Key.Length);

            // Runs the same derivation as encryption and returns false when TripleDES.IsWeakKey
            // rejects the resulting key.
            return !TripleDES.IsWeakKey(key);
        }

        /// <summary>暗号化する</summary>
        /// <param name="text">テクスト</param>
        /// <param name="パスワード">パスワード</param>
        /// <returns>暗号化したテクスト</returns>
        public static string 暗号化する(string text, string パスワード) {
            // An empty text returns "" without encrypting; 復号化する does the same for empty input.
            if (text.Length == 0) { return ""; }

            byte[] plainText = Encoding.UTF8.GetBytes(text);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            byte[] key = Encoding.UTF8.GetBytes(パスワード + パスワード);

            Random rdm = new Random(19651212);
            for (int i = 0; i < key.Length; i++) {
                key[i] = (byte)(key[i] * rdm.Next());
            }
            key = ResizeBytesArray(key, tdes.Key.Length);

            MemoryStream mss = new MemoryStream();
            CryptoStream css = new CryptoStream(mss, tdes.CreateEncryptor(key, iv), CryptoStreamMode.Write);

            css.Write(plainText, 0, plainText.Length);
            // BlockSize is in bits (64) while remain counts bytes: 10 bytes give diff 54 and 64
            // bytes give diff 64. That many 0x03 bytes are written before the stream adds its own
            // padding.
            int diff = 0;
            int remain = plainText.Length;
            while (true) {
                if (remain < tdes.BlockSize) {
                    diff = tdes.BlockSize - remain;
                    break;
                } else {
                    remain -= tdes.BlockSize;
                }
            }
            if (diff != 0) {
                for (int i = 0; i < diff; i++) {
                    css.Write(new byte[]{3}, 0, 1);
                }
            }
            // Close flushes the final block, so it must come before ToArray reads the buffer.
            css.Close();
            byte[] cipherText = mss.ToArray();
            mss.Close();
            return Convert.ToBase64String(cipherText);
        }

        /// <summary>復号化する</summary>
        /// <param name="text">暗号化されたテクスト</param>
        /// <param name="パスワード">パスワード</param>
        /// <returns>暗号化されていないテクスト</returns>
        public static string 復号化する(string text, string パスワード) {
            if (text.Length == 0) { return ""; }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            byte[] key = Encoding.UTF8.GetBytes(パスワード + パスワード);

            Random rdm = new Random(19651212);
            for (int i = 0; i < key.Length; i++) {
                key[i] = (byte)(key[i] * rdm.Next());
            }
            // Key and IV are set on the provider here, while encryption passes them to
            // CreateEncryptor; the values match, and the IV resize is a plain copy.
            tdes.Key = ResizeBytesArray(key, tdes.Key.Length);
            tdes.IV = ResizeBytesArray(iv, tdes.IV.Length);
            byte[] cipherText = Convert.FromBase64String(text);
            MemoryStream mss = new MemoryStream(cipherText);
            
            ICryptoTransform desdecrypt = tdes.CreateDecryptor();
            CryptoStream css = new CryptoStream(mss, desdecrypt, CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(css, Encoding.UTF8);
            string returntext = sr.ReadToEnd();
            // The 0x03 filler becomes NUL and all NULs are then removed, so any 0x03 or NUL
            // characters in the original text are removed as well.
            returntext = returntext.Replace((char)3, (char)0);
            returntext = returntext.Replace("\0", "");
            sr.Close();
            css.Close();
            mss.Close();
            return returntext;
        }

        /// <summary>バイト配列を指定したサイズにまとめる</summary>
        /// <param name="bytes">サイズを変えるバイト配列</param>
        /// <param name="newSize">新しいサイズ</param>
        /// <returns>新しいサイズにしたバイト配列</returns>
        private static byte[] ResizeBytesArray(byte[] bytes, int newSize) {
            // A shorter input is copied and zero-padded. A longer one is XOR-folded cyclically: 30
            // bytes into 24 fold bytes 24 to 29 onto positions 0 to 5.
            byte[] newBytes = new byte[newSize];
            if (bytes.Length <= newSize) {
                for (int i = 0; i < bytes.Length; i++) {
                    newBytes[i] = bytes[i];
                }
            } else {
                int idx = 0;
                for (int i = 0; i < bytes.Length; i++) {
                    newBytes[idx++] ^= bytes[i];
                    if (idx >= newBytes.Length) { idx = 0; }
                }
            }

            return newBytes;
        }
    }
}
