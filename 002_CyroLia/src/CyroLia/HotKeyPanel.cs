/*
 * A Windows Forms panel that lists 26 HotKeySet rows, one for each player action, and keeps their
 * key bindings in keymap.ini in the application's startup folder. The constructor builds the
 * layout and sets English labels. It then makes sure the file exists and sends each line of it to
 * the matching row's setKeys. save() writes one "Label = keys" line per row back to the same file,
 * overwriting it. setlanguage only changes the labels shown on screen. The label text that save
 * writes and the constructor matches on stays the fixed English wording.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace CyroLia
{
    public class HotKeyPanel : UserControl
    {
        private IContainer components;
    /// <summary>
    /// Field numbers do not follow screen order. hotKeySet5 and 6 hold Fastforward and Rewind,
    /// hotKeySet21 holds Quit, and hotKeySet22 to 26 hold DVD navigation. Keep this mapping in step
    /// across the constructor, save and setlanguage.
    /// </summary>
    private HotKeySet hotKeySet1;
    private HotKeySet hotKeySet2;
    private HotKeySet hotKeySet4;
    private HotKeySet hotKeySet3;
    private HotKeySet hotKeySet5;
    private HotKeySet hotKeySet7;
    private HotKeySet hotKeySet8;
    private HotKeySet hotKeySet9;
    private HotKeySet hotKeySet6;
    private HotKeySet hotKeySet10;
    private HotKeySet hotKeySet11;
    private HotKeySet hotKeySet12;
    private HotKeySet hotKeySet13;
    private HotKeySet hotKeySet14;
    private HotKeySet hotKeySet15;
    private HotKeySet hotKeySet16;
    private HotKeySet hotKeySet17;
    private HotKeySet hotKeySet18;
    private HotKeySet hotKeySet19;
    private HotKeySet hotKeySet20;
    private HotKeySet hotKeySet21;
    private HotKeySet hotKeySet22;
    private HotKeySet hotKeySet23;
    private HotKeySet hotKeySet24;
    private HotKeySet hotKeySet25;
    private HotKeySet hotKeySet26;

    /// <summary>
    /// The HotKeySet rows sit in Controls, so base.Dispose disposes them. The components container
    /// is disposed only when it was created.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Every row is 546 by 61 at x = 3, with y stepping by 67 (61 high plus a 6 pixel gap). For
    /// example, hotKeySet1 sits at y = 3, hotKeySet2 at 70, and hotKeySet26 at 3 + 25 * 67 = 1678.
    /// Layout is suspended while all 26 rows are placed and added.
    /// </summary>
    private void InitializeComponent()
    {
      this.hotKeySet23 = new HotKeySet();
      this.hotKeySet22 = new HotKeySet();
      this.hotKeySet21 = new HotKeySet();
      this.hotKeySet20 = new HotKeySet();
      this.hotKeySet19 = new HotKeySet();
      this.hotKeySet18 = new HotKeySet();
      this.hotKeySet17 = new HotKeySet();
      this.hotKeySet16 = new HotKeySet();
      this.hotKeySet15 = new HotKeySet();
      this.hotKeySet14 = new HotKeySet();
      this.hotKeySet13 = new HotKeySet();
      this.hotKeySet12 = new HotKeySet();
      this.hotKeySet11 = new HotKeySet();
      this.hotKeySet10 = new HotKeySet();
      this.hotKeySet7 = new HotKeySet();
      this.hotKeySet8 = new HotKeySet();
      this.hotKeySet9 = new HotKeySet();
      this.hotKeySet6 = new HotKeySet();
      this.hotKeySet5 = new HotKeySet();
      this.hotKeySet4 = new HotKeySet();
      this.hotKeySet3 = new HotKeySet();
      this.hotKeySet2 = new HotKeySet();
      this.hotKeySet1 = new HotKeySet();
      this.hotKeySet24 = new HotKeySet();
      this.hotKeySet25 = new HotKeySet();
      this.hotKeySet26 = new HotKeySet();
      this.SuspendLayout();
      this.hotKeySet23.Location = new System.Drawing.Point(3, 1477);
      this.hotKeySet23.Name = "hotKeySet23";
      this.hotKeySet23.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet23.TabIndex = 25;
      this.hotKeySet22.Location = new System.Drawing.Point(3, 1410);
      this.hotKeySet22.Name = "hotKeySet22";
      this.hotKeySet22.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet22.TabIndex = 24;
      this.hotKeySet21.Location = new System.Drawing.Point(3, 1343);
      this.hotKeySet21.Name = "hotKeySet21";
      this.hotKeySet21.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet21.TabIndex = 23;
      this.hotKeySet20.Location = new System.Drawing.Point(3, 1276);
      this.hotKeySet20.Name = "hotKeySet20";
      this.hotKeySet20.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet20.TabIndex = 22;
      this.hotKeySet19.Location = new System.Drawing.Point(3, 1209);
      this.hotKeySet19.Name = "hotKeySet19";
      this.hotKeySet19.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet19.TabIndex = 21;
      this.hotKeySet18.Location = new System.Drawing.Point(3, 1142);
      this.hotKeySet18.Name = "hotKeySet18";
      this.hotKeySet18.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet18.TabIndex = 20;
      this.hotKeySet17.Location = new System.Drawing.Point(3, 1075);
      this.hotKeySet17.Name = "hotKeySet17";
      this.hotKeySet17.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet17.TabIndex = 19;
      this.hotKeySet16.Location = new System.Drawing.Point(3, 1008);
      this.hotKeySet16.Name = "hotKeySet16";
      this.hotKeySet16.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet16.TabIndex = 18;
      this.hotKeySet15.Location = new System.Drawing.Point(3, 941);
      this.hotKeySet15.Name = "hotKeySet15";
      this.hotKeySet15.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet15.TabIndex = 17;
      this.hotKeySet14.Location = new System.Drawing.Point(3, 874);
      this.hotKeySet14.Name = "hotKeySet14";
      this.hotKeySet14.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet14.TabIndex = 16;
      this.hotKeySet13.Location = new System.Drawing.Point(3, 807);
      this.hotKeySet13.Name = "hotKeySet13";
      this.hotKeySet13.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet13.TabIndex = 15;
      this.hotKeySet12.Location = new System.Drawing.Point(3, 740);
      this.hotKeySet12.Name = "hotKeySet12";
      this.hotKeySet12.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet12.TabIndex = 14;
      this.hotKeySet11.Location = new System.Drawing.Point(3, 673);
      this.hotKeySet11.Name = "hotKeySet11";
      this.hotKeySet11.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet11.TabIndex = 13;
      this.hotKeySet10.Location = new System.Drawing.Point(3, 606);
      this.hotKeySet10.Name = "hotKeySet10";
      this.hotKeySet10.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet10.TabIndex = 12;
      this.hotKeySet7.Location = new System.Drawing.Point(3, 405);
      this.hotKeySet7.Name = "hotKeySet7";
      this.hotKeySet7.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet7.TabIndex = 11;
      this.hotKeySet8.Location = new System.Drawing.Point(3, 472);
      this.hotKeySet8.Name = "hotKeySet8";
      this.hotKeySet8.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet8.TabIndex = 10;
      this.hotKeySet9.Location = new System.Drawing.Point(3, 539);
      this.hotKeySet9.Name = "hotKeySet9";
      this.hotKeySet9.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet9.TabIndex = 9;
      this.hotKeySet6.BackColor = System.Drawing.Color.Transparent;
      this.hotKeySet6.Location = new System.Drawing.Point(3, 338);
      this.hotKeySet6.Name = "hotKeySet6";
      this.hotKeySet6.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet6.TabIndex = 6;
      this.hotKeySet5.BackColor = System.Drawing.Color.Transparent;
      this.hotKeySet5.Location = new System.Drawing.Point(3, 271);
      this.hotKeySet5.Name = "hotKeySet5";
      this.hotKeySet5.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet5.TabIndex = 4;
      this.hotKeySet4.BackColor = System.Drawing.Color.Transparent;
      this.hotKeySet4.Location = new System.Drawing.Point(3, 204);
      this.hotKeySet4.Name = "hotKeySet4";
      this.hotKeySet4.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet4.TabIndex = 3;
      this.hotKeySet3.BackColor = System.Drawing.Color.Transparent;
      this.hotKeySet3.Location = new System.Drawing.Point(3, 137);
      this.hotKeySet3.Name = "hotKeySet3";
      this.hotKeySet3.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet3.TabIndex = 2;
      this.hotKeySet2.BackColor = System.Drawing.Color.Transparent;
      this.hotKeySet2.Location = new System.Drawing.Point(3, 70);
      this.hotKeySet2.Name = "hotKeySet2";
      this.hotKeySet2.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet2.TabIndex = 1;
      this.hotKeySet1.BackColor = System.Drawing.Color.Transparent;
      this.hotKeySet1.Location = new System.Drawing.Point(3, 3);
      this.hotKeySet1.Name = "hotKeySet1";
      this.hotKeySet1.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet1.TabIndex = 0;
      this.hotKeySet24.Location = new System.Drawing.Point(3, 1544);
      this.hotKeySet24.Name = "hotKeySet24";
      this.hotKeySet24.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet24.TabIndex = 26;
      this.hotKeySet25.Location = new System.Drawing.Point(3, 1611);
      this.hotKeySet25.Name = "hotKeySet25";
      this.hotKeySet25.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet25.TabIndex = 27;
      this.hotKeySet26.Location = new System.Drawing.Point(3, 1678);
      this.hotKeySet26.Name = "hotKeySet26";
      this.hotKeySet26.Size = new System.Drawing.Size(546, 61);
      this.hotKeySet26.TabIndex = 28;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.hotKeySet26);
      this.Controls.Add(this.hotKeySet25);
      this.Controls.Add(this.hotKeySet24);
      this.Controls.Add(this.hotKeySet23);
      this.Controls.Add(this.hotKeySet22);
      this.Controls.Add(this.hotKeySet21);
      this.Controls.Add(this.hotKeySet20);
      this.Controls.Add(this.hotKeySet19);
      this.Controls.Add(this.hotKeySet18);
      this.Controls.Add(this.hotKeySet17);
      this.Controls.Add(this.hotKeySet16);
      this.Controls.Add(this.hotKeySet15);
      this.Controls.Add(this.hotKeySet14);
      this.Controls.Add(this.hotKeySet13);
      this.Controls.Add(this.hotKeySet12);
      this.Controls.Add(this.hotKeySet11);
      this.Controls.Add(this.hotKeySet10);
      this.Controls.Add(this.hotKeySet7);
      this.Controls.Add(this.hotKeySet8);
      this.Controls.Add(this.hotKeySet9);
      this.Controls.Add(this.hotKeySet6);
      this.Controls.Add(this.hotKeySet5);
      this.Controls.Add(this.hotKeySet4);
      this.Controls.Add(this.hotKeySet3);
      this.Controls.Add(this.hotKeySet2);
      this.Controls.Add(this.hotKeySet1);
      this.Name = "HotKeyPanel";
      this.Size = new System.Drawing.Size(467, 1801);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// InitializeComponent has to run first, because every hotKeySet field is null until it creates
    /// them.
    /// </summary>
    public HotKeyPanel()
    {
            InitializeComponent();
      // These default English labels can be replaced later by setlanguage.
      this.hotKeySet1.setLabel("Play / Pause");
      this.hotKeySet2.setLabel("Stop");
      this.hotKeySet3.setLabel("Next");
      this.hotKeySet4.setLabel("Previous");
      this.hotKeySet7.setLabel("Fullscreen");
      this.hotKeySet8.setLabel("Info");
      this.hotKeySet9.setLabel("Playlist");
      this.hotKeySet10.setLabel("Volume up");
      this.hotKeySet11.setLabel("Volume down");
      this.hotKeySet12.setLabel("Cycle audio language");
      this.hotKeySet13.setLabel("Cycle subtitles");
      this.hotKeySet14.setLabel("Cycle aspect ratios");
      this.hotKeySet15.setLabel("Cycle crop modes");
      this.hotKeySet16.setLabel("Play file");
      this.hotKeySet17.setLabel("Play folder");
      this.hotKeySet18.setLabel("Play DVD");
      this.hotKeySet19.setLabel("Play audio CD");
      this.hotKeySet20.setLabel("Play web stream");
      this.hotKeySet22.setLabel("DVD navigation: Up");
      this.hotKeySet23.setLabel("DVD navigation: Down");
      this.hotKeySet24.setLabel("DVD navigation: Left");
      this.hotKeySet25.setLabel("DVD navigation: Right");
      this.hotKeySet26.setLabel("DVD navigation: Activate");
      this.hotKeySet5.setLabel("Fastforward");
      this.hotKeySet6.setLabel("Rewind");
      this.hotKeySet21.setLabel("Quit");
      // The file path is the startup folder joined with a backslash and keymap.ini.
      string path = Application.StartupPath;
      // A missing file is created empty, so ReadAllLines below finds a file to read and every row
      // keeps its unset keys. The stream returned by Create is closed at once to release the
      // handle before reading.
      if (!System.IO.File.Exists(path+@"\keymap.ini"))
        System.IO.File.Create(path+@"\keymap.ini").Close();
      // The whole line, label prefix included, goes to setKeys, so that method does its own
      // parsing. Lines that match no label are skipped. A repeated label calls setKeys on the same
      // row again.
      foreach (string line in System.IO.File.ReadAllLines(path+@"\keymap.ini"))
      {
        // Contains searches the whole line, and the else-if chain stops at the first hit. So the
        // first label in this order that appears anywhere in the line, key text included, decides
        // which row receives it.
        if (line.Contains("Play / Pause"))
          this.hotKeySet1.setKeys(line);
        else if (line.Contains("Stop"))
          this.hotKeySet2.setKeys(line);
        else if(line.Contains("Next"))
          this.hotKeySet3.setKeys(line);
        else if (line.Contains("Previous"))
          this.hotKeySet4.setKeys(line);
        else if (line.Contains("Fullscreen"))
          this.hotKeySet7.setKeys(line);
        else if (line.Contains("Info"))
          this.hotKeySet8.setKeys(line);
        else if (line.Contains("Playlist"))
          this.hotKeySet9.setKeys(line);
        else if (line.Contains("Volume up"))
          this.hotKeySet10.setKeys(line);
        else if (line.Contains("Volume down"))
          this.hotKeySet11.setKeys(line);
        else if (line.Contains("Cycle audio language"))
          this.hotKeySet12.setKeys(line);
        else if (line.Contains("Cycle subtitles"))
          this.hotKeySet13.setKeys(line);
        else if (line.Contains("Cycle aspect ratios"))
          this.hotKeySet14.setKeys(line);
        else if (line.Contains("Cycle crop modes"))
          this.hotKeySet15.setKeys(line);
        else if (line.Contains("Play file"))
          this.hotKeySet16.setKeys(line);
        else if (line.Contains("Play folder"))
          this.hotKeySet17.setKeys(line);
        else if (line.Contains("Play DVD"))
          this.hotKeySet18.setKeys(line);
        else if (line.Contains("Play audio CD"))
          this.hotKeySet19.setKeys(line);
        else if (line.Contains("Play web stream"))
          this.hotKeySet20.setKeys(line);
        else if (line.Contains("DVD navigation: Up"))
          this.hotKeySet22.setKeys(line);
        else if (line.Contains("DVD navigation: Down"))
          this.hotKeySet23.setKeys(line);
        else if (line.Contains("DVD navigation: Left"))
          this.hotKeySet24.setKeys(line);
        else if (line.Contains("DVD navigation: Right"))
          this.hotKeySet25.setKeys(line);
        else if (line.Contains("DVD navigation: Activate"))
          this.hotKeySet26.setKeys(line);
        else if (line.Contains("Fastforward"))
          this.hotKeySet5.setKeys(line);
        else if (line.Contains("Rewind"))
          this.hotKeySet6.setKeys(line);
        else if (line.Contains("Quit"))
          this.hotKeySet21.setKeys(line);
      }
    }

    /// <summary>
    /// The 26 lines come out in a fixed order, each written as "Label = keys", which the
    /// constructor's Contains checks read back. The labels here are literal English, so a
    /// translated label never reaches the file.
    /// </summary>
    internal void save()
    {
      // The array size of 26 matches the number of rows. Entries follow on-screen order, not field
      // order.
      string[] contents = new string[26] { "Play / Pause = " + this.hotKeySet1.getKeys(), "Stop = " + this.hotKeySet2.getKeys(), "Next = " + this.hotKeySet3.getKeys(), "Previous = " + this.hotKeySet4.getKeys(), "Fullscreen = " + this.hotKeySet7.getKeys(), "Info = " + this.hotKeySet8.getKeys(), "Playlist = " + this.hotKeySet9.getKeys(), "Volume up = " + this.hotKeySet10.getKeys(), "Volume down = " + this.hotKeySet11.getKeys(), "Cycle audio language = " + this.hotKeySet12.getKeys(), "Cycle subtitles = " + this.hotKeySet13.getKeys(), "Cycle aspect ratios = " + this.hotKeySet14.getKeys(), "Cycle crop modes = " + this.hotKeySet15.getKeys(), "Play file = " + this.hotKeySet16.getKeys(), "Play folder = " + this.hotKeySet17.getKeys(), "Play DVD = " + this.hotKeySet18.getKeys(), "Play audio CD = " + this.hotKeySet19.getKeys(), "Play web stream = " + this.hotKeySet20.getKeys(), "DVD navigation: Up = "+this.hotKeySet22.getKeys(), "DVD navigation: Down = "+this.hotKeySet23.getKeys(), "DVD navigation: Left = "+this.hotKeySet24.getKeys(), "DVD navigation: Right = "+this.hotKeySet25.getKeys(), "DVD navigation: Activate = "+this.hotKeySet26.getKeys(), "Fastforward = " + this.hotKeySet5.getKeys(), "Rewind = " + this.hotKeySet6.getKeys(), "Quit = " + this.hotKeySet21.getKeys() };
      // WriteAllLines replaces any existing content, so lines in keymap.ini that match no label
      // are dropped on save.
      System.IO.File.WriteAllLines(Application.StartupPath + @"\keymap.ini", contents);
    }

    /// <summary>
    /// Applies a language file's lines to the row labels. A line is picked by a bracketed tag such
    /// as "[Stop]". The label becomes everything after the first "=", spaces included, so "[Stop] =
    /// Halt" yields " Halt". A tagged line with no "=" gives IndexOf of -1, plus 1 is 0, so the
    /// whole line becomes the label.
    /// </summary>
    internal void setlanguage(string[] lines)
    {
      for (int index = 0; index < lines.Length; ++index)
      {
        // The brackets keep tags such as "[Play file]" and "[Play folder]" apart. Untagged lines,
        // and tags this chain does not list, leave the labels unchanged.
        if (lines[index].Contains("[Play / Pause]"))
          this.hotKeySet1.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Stop]"))
          this.hotKeySet2.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Next]"))
          this.hotKeySet3.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Previous]"))
          this.hotKeySet4.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Fullscreen]"))
          this.hotKeySet7.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Info]"))
          this.hotKeySet8.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Playlist]"))
          this.hotKeySet9.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Volume up]"))
          this.hotKeySet10.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Volume down]"))
          this.hotKeySet11.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if(lines[index].Contains("[Cycle audio language]"))
          this.hotKeySet12.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if(lines[index].Contains("[Cycle subtitles]"))
          this.hotKeySet13.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Cycle aspect ratios]"))
          this.hotKeySet14.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Cycle crop modes]"))
          this.hotKeySet15.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Play file]"))
          this.hotKeySet16.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Play folder]"))
          this.hotKeySet17.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Play DVD]"))
          this.hotKeySet18.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Play audio CD]"))
          this.hotKeySet19.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Play web stream]"))
          this.hotKeySet20.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[DVD navigation: Up]"))
          this.hotKeySet22.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[DVD navigation: Down]"))
          this.hotKeySet23.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[DVD navigation: Left]"))
          this.hotKeySet24.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[DVD navigation: Right]"))
          this.hotKeySet25.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[DVD navigation: Activate]"))
          this.hotKeySet26.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Fastforward]"))
          this.hotKeySet5.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Rewind]"))
          this.hotKeySet6.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
        else if (lines[index].Contains("[Quit]"))
          this.hotKeySet21.setLabel(lines[index].Substring(lines[index].IndexOf("=") + 1));
      }
    }
  }
}
