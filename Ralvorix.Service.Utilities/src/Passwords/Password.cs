/*
 * Builds a random password from cryptographic random bytes, one byte per character. If that pass
 * produced too few punctuation characters, it raises their count to the requested minimum. Length
 * must be 1 to 128 and the minimum 0 to length, otherwise ArgumentException is thrown.
 */
using System;
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Passwords
{
    public static class Password
    {
        private static readonly char[] Punctuations = "!@#$%^&*()_-+=[{]};:>|./?".ToCharArray();

        public static string Generate(int length, int numberOfNonAlphanumericCharacters)
        {
            if (length < 1 || length > 128)
            {
                throw new ArgumentException(@"Password length must be between 1 and 128.");
            }
            if (numberOfNonAlphanumericCharacters > length || numberOfNonAlphanumericCharacters < 0)
            {
                throw new ArgumentException(@"MinRequiredNonAlphanumericCharacters can't be longer than the password.");
            }

            using (var rng = RandomNumberGenerator.Create())
            {
                var data = new byte[length];
                rng.GetBytes(data);

                int numbersOfSpecialCharacters = 0;
                var result = new char[length];
                for (var i = 0; i < length; i++)
                {
                    // 87 is the 62 digits and letters plus the 25 punctuation characters, so every
                    // remainder maps to one character; e.g. byte 200 gives 26, which is 'Q', and
                    // byte 70 gives 70, which takes punctuation index 8, '('.
                    var number = data[i] % 87;
                    if (number < 10)
                    {
                        result[i] = (char)(@"0"[0] + number);
                    }
                    else if (number < 36)
                    {
                        result[i] = (char)(@"A"[0] + number - 10);
                    }
                    else if (number < 62)
                    {
                        result[i] = (char)(@"a"[0] + number - 36);
                    }
                    else
                    {
                        result[i] = Punctuations[number - 62];
                        numbersOfSpecialCharacters += 1;
                    }
                }
                if (numbersOfSpecialCharacters >= numberOfNonAlphanumericCharacters)
                {
                    return new string(result);
                }

                // Each pass overwrites one randomly chosen letter or digit with random
                // punctuation; because the minimum never exceeds the length, enough letters and
                // digits always remain for the inner retry loop to find one.
                for (int i = 0; i < numberOfNonAlphanumericCharacters - numbersOfSpecialCharacters; i += 1)
                {
                    int rndByte;
                    do
                    {
                        rndByte = RandomNumberGenerator.GetInt32(0, length);
                    } while (!char.IsLetterOrDigit(result[rndByte]));
                    result[rndByte] = Punctuations[RandomNumberGenerator.GetInt32(0, Punctuations.Length)];
                }
                return new string(result);
            }
        }
    }
}
