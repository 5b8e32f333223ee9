/*
 * Checks the first start and a later one. A new campaign is generated and saved into this Play's
 * folder, and a restart must load it back with the same system, planet and token position. Adding
 * a second Master must leave the running campaign in place.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void C1_FirstStartCreatesAndSavesACampaign()
    {
        using var play = new Play().StartOnMap();

        var campaign = Master.staticMaster.campaignMaster;
        // A new system holds one to three planets, each saved as its own .pln file beside the .sol
        // system file and the .cmp campaign file.
        Assert.InRange(campaign.activeSystem.planetsList.Count, 1, 3);
        string[] files = Directory.GetFiles(play.SaveFolder).Select(Path.GetFileName).ToArray();
        Assert.Contains("debugcharactername.cmp", files);
        Assert.Contains(campaign.activeSystem.systemName + ".sol", files);
        foreach (string planet in campaign.activeSystem.planetsList.Keys) Assert.Contains(planet + ".pln", files);
        Assert.Single(campaign.playerParty.squadsList.squads);

        GameObject token = Play.Find("PlayerPlanetObject");
        Assert.True(token.GetComponent<SpriteRenderer>().enabled);
        // The visible token's x must match the board position of the player party's saved address.
        Assert.Equal(BoardControl.VectorFromAddress(campaign.playerParty.location).x, token.transform.position.x);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void C2_LaterStartLoadsTheSavedCampaign()
    {
        using var play = new Play().StartOnMap();
        // The token moves for 10 frames before the save, so the restored position is the moved
        // one.
        play.Run("hold D 10", "click GUI MainMenuButton", "click Main_Menu SaveGameButton");
        string system = Master.staticMaster.campaignMaster.activeSystem.systemName;
        string planet = Master.staticMaster.campaignMaster.activePlanet.planetName;
        Vector3 spot = Play.Find("PlayerPlanetObject").transform.position;

        // Start resets the engine and statics but keeps the save folder, so the campaign must come
        // back from disk.
        play.Start();
        play.Run("wait 5");

        Assert.Equal(system, Master.staticMaster.campaignMaster.activeSystem.systemName);
        Assert.Equal(planet, Master.staticMaster.campaignMaster.activePlanet.planetName);
        Assert.Equal(spot, Play.Find("PlayerPlanetObject").transform.position);
        Assert.Equal(0, Engine.ErrorCount);

        // A second Master leaves the running campaign as it is.
        CampaignMaster campaign = Play.Campaign;
        new GameObject("Second Master").AddComponent<Master>();
        Assert.Same(campaign, Play.Campaign);
    }
}
