/*
 * Regenerates the Sound enum source file from the MasterAudio group names on the same GameObject.
 * BuildSoundsEnum either creates the file from a template or parses its existing members.
 * AddMasterAudio then merges those members with the current groups, and EnumBaseSound renders the
 * merged list back into the template. Existing members keep their numbers and new groups are
 * numbered after the highest one, so integers already stored for Sound fields keep pointing at the
 * same group.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Text.RegularExpressions;
using Object = UnityEngine.Object;

namespace DRARITEC.Audio
{
    public class SoundBuilder : MonoBehaviour
    {
        /// <summary>
        /// Matches the None member, which marks where member parsing starts.
        /// </summary>
        private string _patern = @"None\s*=\s*-1";
        /// <summary>
        /// The placeholder is filled with string.Replace rather than string.Format, because the
        /// template's own braces would break Format.
        /// </summary>
        private readonly string _baseContent = @"namespace DRARITEC.Audio
{
    public enum Sound
    {
{0}
    };
}";

        private string _content = string.Empty;
        private readonly string _fullPathName =
            Environment.CurrentDirectory + "/Assets/Scripts/Audio/Sound.cs";

        private List<EnumSound> _baseSound = new List<EnumSound>();
        private List<EnumSound> _enumSound = new List<EnumSound>();

        public void BuildSoundsEnum()
        {
            if (!File.Exists(_fullPathName))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_fullPathName));
                FileStream stream = File.Create(_fullPathName);
                stream.Close();
                File.WriteAllText(_fullPathName, _baseContent);
                _content = _baseContent; 
                _baseSound.Add(new EnumSound() {Key = "None" , Value = -1});
            }
            else
            {
                _content = File.ReadAllText(_fullPathName);
                ParseContent();
            }

            MasterAudio masterAudio = GetComponent<MasterAudio>();

            List<string> groups = new List<string>(masterAudio.GroupNames);
            // The first two group names are dropped, so they never become enum members.
            groups.RemoveRange(0, 2);

            AddMasterAudio(groups);

            // The file is always rebuilt from the template, so any other text in the existing file
            // is replaced.
            _content = _baseContent.Replace("{0}", EnumBaseSound());
            File.WriteAllText(_fullPathName, _content);
        }

        private void ParseContent()
        {
            var match = Regex.Match(_content, _patern);
            string matchStr = match.Value;
            int startIdx = _content.IndexOf(matchStr, StringComparison.Ordinal);
            int endIdx = _content.LastIndexOf("};", StringComparison.Ordinal);
            
            // Removing CRLF and spaces turns the member block into, for example, None=-1,Click=0,
            // which the splits below read as (None, -1) and (Click, 0).
            string substring = _content.Substring(startIdx, endIdx - startIdx).Replace("\r\n" , String.Empty).Replace(" ", String.Empty);
            
            string[] strArray = substring.Split(',');
            _baseSound.Clear();
            foreach (string str in strArray)
            {
                string[] soundWitdId = str.Split('=');
                if (soundWitdId.Length > 1)
                {
                    _baseSound.Add(new EnumSound() {Key = soundWitdId[0].Replace(" ", String.Empty), Value = Int32.Parse(soundWitdId[1])});
                }
                else
                {
                    Debug.LogWarningFormat("String '{0}' can't be parsed. Check your Sound enum's integrity.", str);
                }
            }
        }

        private void AddMasterAudio(List<string> sounds)
        {
            // Taken before the list is cleared. With members None=-1, A=0, B=1 and groups [B, C],
            // the result is None=-1, B=1, C=2, and A is dropped.
            int maxValue = FindMaxValue() + 1;
            List<EnumSound> existSounds = new List<EnumSound>(_baseSound);
            _baseSound.Clear();
            // None is always written first with -1, whatever was parsed.
            _baseSound.Add(new EnumSound(){ Key = "None" , Value = -1});
            foreach (var tuple in existSounds)
            {
                if (sounds.Find(s => s == tuple.Key) != null)
                {
                    _baseSound.Add(new EnumSound(){ Key = tuple.Key , Value = tuple.Value});
                }
            }
            
            foreach (string s in sounds)
            {
                if (existSounds.Find(t => t.Key == s) != null)
                {
                    continue;
                }
                _baseSound.Add(new EnumSound(){ Key = s , Value = maxValue});
                maxValue++;
            }
        }

        private string EnumBaseSound()
        {
            var str = new string[_baseSound.Count];

            for (int i = 0; i < _baseSound.Count; i++)
            {
                str[i] = String.Format("        {0} = {1}", _baseSound[i].Key, _baseSound[i].Value);
            }
            // Joining leaves no trailing comma after the last member.
            return String.Join(",\r\n", str);
        }

        private int FindMaxValue()
        {
            // Starting at -1 means the first new group gets 0 when only None exists.
            int max = -1;

            foreach (var pair in _baseSound)
            {
                if (pair.Value > max)
                {
                    max = pair.Value;
                }
            }

            return max;
        }
    }
}
