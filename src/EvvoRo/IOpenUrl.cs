/*
 * Internal single-method contract for opening a URL given as a string.
 */
using FFmpeg.AutoGen;
using UnityEngine;

namespace EvvoRo
{
    internal interface IOpenUrl
    {
        void OpenUrl(string url);
    }
}
