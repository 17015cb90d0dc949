/*
 * random() puts five two-digit fields joined by underscores before the requested number of letters
 * and digits; the LOW type gives an empty string.
 */
using System.Text.RegularExpressions;
using Xunit;

public class RandomStringTests
{
    [Fact]
    public void LettersAndDigitsFollowTheTimeStamp()
    {
        RandomString rs = new RandomString();
        string s = rs.random(StringType.LOW_UP_NUMBER, 12);
        Assert.Matches(new Regex("^[0-9]{2}_[0-9]{2}_[0-9]{2}_[0-9]{2}_[0-9]{2}[a-zA-Z0-9]{12}$"), s);
        Assert.Equal(string.Empty, rs.random(StringType.LOW, 12));
    }
}
