/*
 * Stores a track in a new norvavioDataSet and reads its fields back by ID 0. It then checks that
 * setData returns false and stores nothing for a repeated file or a 51-character artist, leaving
 * one row.
 */
using CyroLia.musicmanager;
using Xunit;

namespace CyroLia.Tests
{
    public class NorvavioDataSetTests
    {
        [Fact]
        public void TracksKeepTheirFieldsAndARefusedTrackIsTold()
        {
            norvavioDataSet data = new norvavioDataSet();
            Assert.True(data.setData("a.mp3", "Song", "3:25"));
            norvavioDataSet.tracksRow row = data.tracks.FindByID(0);
            Assert.Equal("3:25", row.Time);
            Assert.Equal("", row.Track_nr);
            Assert.Equal("Song", data.getTrackTitle(0));
            // The same file again, or an artist longer than its column, is not stored.
            Assert.False(data.setData("a.mp3", "Other", "1:00"));
            Assert.False(data.setData("b.mp3", "Song", new string('x', 51), "Album", "3:25", "1", "Pop"));
            Assert.Equal(1, data.tracks.Count);
        }
    }
}
