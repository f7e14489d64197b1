/*
 * Checks the share URLs by capturing what the share calls print to the console. Capture points
 * Console.Out at a StringWriter and returns the text it collected, and MenuTests uses it as well.
 */
using System;
using System.IO;
using Xunit;

// The stand-in engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShareTests {
	internal static string Capture(Action action) {
		TextWriter before = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			// Restoring inside finally keeps the console working for later tests even if the
			// action throws.
			Console.SetOut(before);
		}
		return output.ToString();
	}

	[Fact]
	public void TwitterOpensTheEscapedMessage() {
		Assert.Equal("open URL https://twitter.com/home?status=Hi%20there%20%26%20you" + Environment.NewLine,
			Capture(() => ShareController.ShareTwitter("Hi there & you")));
	}

	[Fact]
	public void LinkedInLeavesOutEmptyOptionalFields() {
		Assert.Equal("open URL https://www.linkedin.com/shareArticle?mini=true&url=a%20b&title=T" + Environment.NewLine,
			Capture(() => ShareController.ShareLinkedIn("a b", "T")));
		// The plus sign is escaped as %2B. Optional fields appear only when given, as the
		// two-argument call above shows.
		Assert.Contains("&title=T&summary=S%2BU&source=src", Capture(() => ShareController.ShareLinkedIn("a", "T", "S+U", "src")));
	}
}
