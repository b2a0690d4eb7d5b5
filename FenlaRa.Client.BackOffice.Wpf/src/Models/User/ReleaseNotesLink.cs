/*
 * Presents one release-notes entry through the standard view model's three text slots: a version
 * caption, a fixed "Read Release Notes" prompt, and the link itself as the third line.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class ReleaseNotesLink : StandardViewModel
    {
        public ReleaseNotesLink()
        {
            Version = string.Empty;
            Link = string.Empty;
        }

        public string Link { get; set; }

        public override string Text1 => $"Version {Version}";

        public override string Text2 => "Read Release Notes";

        public override string Text3 => Link;

        public string Version { get; set; }
    }
}
