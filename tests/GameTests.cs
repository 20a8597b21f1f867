/*
 * Drives whole games through the text host and checks scoring, the multiplier, street scrolling,
 * pause and practice by the line the host prints after each command. Play sets each scene up on a
 * fresh host and prefs file, and "wait N" advances N frames. Printed lines show the score as
 * "Npts", the multiplier as "xN", buttons in brackets, images in angle brackets and sounds in
 * parentheses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void AGameScoresFliesTargetsAndDistanceUntilTheBirdFalls(){
		Bird bird = Play.Game();
		StreetManager street = Play.Find<StreetManager>();
		Assert.Contains("0pts 0.7m x1 [II]", Host.Run("wait 10"));
		Assert.DoesNotContain("(poopSounds", Host.Run("poop"));
		Assert.Contains("(eatSound)", Play.Feed(bird));
		Play.Under(street.targets[0], bird);
		string line = Host.Run("poop");
		// The first target hit adds +50 and lifts the multiplier from x1 to x2.
		Assert.Matches(@"^Game: 50pts \S+ x2 \[II\] ""\+50""", line);
		Assert.Contains("(splatSFX", line);
		Host.Run("wait 10");
		Play.Feed(bird);
		// Only ten quiet frames have passed, under the twenty that reset the multiplier, so x2
		// still holds: the expected total is 50 + 100 = 150, with the multiplier at x3.
		Play.Under(street.targets[2], bird);
		line = Host.Run("poop");
		Assert.Matches(@"^Game: 150pts \S+ x3 \[II\]", line);
		Assert.Contains("\"+100\"", line);
		// Sixty frames without flapping let the bird fall to the street, and distance keeps
		// scoring until then, so the final score must exceed 150.
		string end = Host.Run("wait 60");
		Assert.Contains("[Quit] [Mute] <gameOverImg>", end);
		Assert.Contains("(deathSound)", end);
		Assert.Null(Play.Find<Splat>());
		string points = Regex.Match(end, @"(\d+)pts").Groups[1].Value;
		Assert.True(int.Parse(points) > 150);
		Assert.Contains("Gary2 " + points, Host.Run("click Quit"));
	}

	[Fact]
	public void TheStreetScrollsAndRecyclesItsPieces(){
		Bird bird = Play.Game("Practice Game");
		StreetManager street = Play.Find<StreetManager>();
		// Every pooled piece, active or not, so the loop can record which kinds ever come into
		// play.
		List<Scenery> pieces = street.houses.Concat(street.streetSections).Concat(street.targets).Concat(street.pedestrians).Concat(Play.Find<PickupManager>().clouds).ToList();
		HashSet<Object> seen = new HashSet<Object>();
		// Inactive sections get distinct widths of 5 + i (section 2 is 7 wide), so the join check
		// below covers sections of differing widths once they are recycled in.
		for(int i = 0; i < street.streetSections.Count; i++){
			if(!street.streetSections[i].GetActive()){
				street.streetSections[i].transform.localScale = new Vector3(5 + i, 4, 1);
			}
		}
		for(int frame = 0; frame < 300; frame++){
			// Pinning the bird each frame keeps it alive for all 300 frames.
			bird.transform.position = new Vector3(-8, 6);
			Host.Run("wait 1");
			seen.UnionWith(pieces.Where(piece => piece.GetActive()));
			seen.UnionWith(Object.FindObjectsOfType(typeof(Pickup)));
		}
		Assert.Equal(new[] { "Cloud", "Fly", "House", "Pedestrian", "Street", "TargetScenery" }, seen.Select(o => ((Component)o).tag).Where(tag => tag != "Bee").Distinct().OrderBy(tag => tag));
		// Recycling keeps every live piece within 30 units either side of the origin.
		Assert.All(pieces.Where(piece => piece.GetActive()).Concat(Object.FindObjectsOfType(typeof(Pickup))), piece => Assert.InRange(((Component)piece).transform.position.x, -30, 30));
		//Each street section starts where the one before it ends, whatever their widths.
		List<Scenery> sections = street.streetSections.Where(section => section.GetActive()).OrderBy(section => section.transform.position.x).ToList();
		for(int i = 1; i < sections.Count; i++){
			Assert.Equal(sections[i - 1].transform.position.x + sections[i - 1].transform.localScale.x, sections[i].transform.position.x, 3);
		}
	}

	[Fact]
	public void PauseFreezesTheBirdAndPoopsThatCarryOnAfterResume(){
		Bird bird = Play.Game();
		bird.poopCount = 1;
		Host.Run("poop");
		Rigidbody2D poop = Play.Find<Poop>().rigidbody2D;
		float fall = poop.velocity.y;
		Assert.Contains("[Quit] [Mute] [Resume] <pausedImg>", Host.Run("pause"));
		Vector3 birdAt = bird.transform.position, poopAt = poop.transform.position;
		Host.Run("wait 5");
		Assert.True(birdAt == bird.transform.position && poopAt == poop.transform.position);
		Host.Run("click Resume");
		// Gravity resumes on the poop, so its downward speed has grown past what it was before the
		// pause.
		Assert.True(poop.velocity.y < fall);
		Host.Run("click II");
		Assert.Contains("[UnMute]", Host.Run("click Mute"));
		Host.Run("click Resume");
		Assert.DoesNotContain("(flapSound)", Host.Run("flap"));
		// Losing focus pauses the game.
		Assert.Contains("[Resume]", Host.Run("away"));
	}

	[Fact]
	public void PracticeShowsItsOverlayAndLabelsTintsTheBirdAndRecordsNoScore(){
		Bird bird = Play.Game("Practice Game");
		Assert.Contains("x1 Poops: 0 [II] <practiceOverlay>", Host.Run("wait 1"));
		GameObject fly = (GameObject)Object.Instantiate(Play.Find<PickupManager>().fly, new Vector3(5, 5), Quaternion.identity);
		Host.Run("wait 1");
		Assert.True(fly.transform.FindChild("PracticeWords").GetComponent<SpriteRenderer>().enabled);
		Assert.Contains("Poops: 1", Play.Feed(bird));
		Play.Crash(bird);
		// In practice a crash does not end the game; the bird is tinted instead, with green at
		// 0.4.
		Assert.DoesNotContain("<gameOverImg>", Host.Run("wait 1"));
		Assert.Equal(0.4f, bird.transform.FindChild("Body").GetComponent<SpriteRenderer>().color.g);
		Play.Find<GameManager>().IncreaseScore(100, Vector3.zero);
		Host.Run("click II");
		Assert.StartsWith("MainMenu:", Host.Run("click Quit"));
		// Points scored in practice are not passed on as a new score.
		Assert.Equal(0, Play.Find<GameSettings>().newScore);
	}

	[Fact]
	public void TheMultiplierFallsBackAfterTwentyQuietFrames(){
		Play.Game();
		Play.Find<GameManager>().IncreaseScore(50, Vector3.zero);
		// After 19 quiet frames x2 still holds; the 20th drops it to x1.
		Assert.Contains(" x2 [II]", Host.Run("wait 19"));
		Assert.Contains(" x1 [II]", Host.Run("wait 1"));
	}

	[Fact]
	public void PastFivePoopsAFlyGivesTenPoints(){
		Bird bird = Play.Game();
		bird.poopCount = 5;
		Assert.Contains("10pts", Play.Feed(bird));
		// At five poops a fly adds no poop and scores 10 points instead.
		Assert.Equal(5, bird.poopCount);
	}

	[Fact]
	public void ATargetScoresOnceUntilItIsReset(){
		Bird bird = Play.Game();
		bird.poopCount = 2;
		Target target = Play.Under(Play.Find<StreetManager>().targets[0], bird);
		Assert.Contains("50pts", Host.Run("poop"));
		SpriteRenderer splat = target.transform.FindChild("Splat").GetComponent<SpriteRenderer>();
		Assert.True(splat.enabled);
		Host.Run("wait 10");
		Play.Under(target, bird);
		// A second poop on the splatted target leaves the score at 50.
		Assert.Contains("50pts", Host.Run("poop"));
		Assert.True(Play.Find<Poop>() != null);
		target.Reset();
		Assert.False(splat.enabled);
		Assert.Equal(50, target.HitTarget());
	}

	[Fact]
	public void APedestrianScoresOnceAndSpeedsOff(){
		Bird bird = Play.Game();
		bird.poopCount = 2;
		Pedestrian pedestrian = Play.Under(Play.Find<StreetManager>().pedestrians[0], bird);
		Assert.Contains("100pts", Host.Run("poop"));
		float x = pedestrian.transform.position.x;
		Host.Run("wait 1");
		// Once hit, the pedestrian moves 0.28 per frame faster than the street scrolls.
		Assert.Equal(Play.Find<GameManager>().speed + 0.28f, x - pedestrian.transform.position.x, 3);
		Host.Run("wait 10");
		Play.Under(pedestrian, bird);
		Assert.Contains("100pts", Host.Run("poop"));
	}

	[Fact]
	public void OnlyACollideableTargetEndsTheGame(){
		Bird bird = Play.Game();
		StreetManager street = Play.Find<StreetManager>();
		street.targets[0].Activate(Play.Hold(bird));
		Assert.DoesNotContain("<gameOverImg>", Host.Run("wait 1"));
		street.targets[1].Activate(Play.Hold(bird));
		// Only the second target ends the game when placed on the bird.
		Assert.Contains("<gameOverImg>", Host.Run("wait 1"));
	}
}
