using Host;
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.PlotCharacters;
using PatrolCafe.Chars;
using UnityEngine;
using Xunit;

using static Game.Tests.TestGame;

namespace Game.Tests.Cafe
{
    // What the quests' character actions do: the provider has the story character made at a waypoint from its
    // prefab, walks it to another, destroys it; a waitress character goes to the waitresses instead.
    public class PlotCharactersTests
    {
        [Fact]
        public void AStoryCharacterIsMadeWalkedAndDestroyedForAQuest()
        {
            BootPastTheStory();
            var provider = Scene.Resolve<PlotCharacterProvider>();
            var waypoints = Scene.Resolve<WayPointsContainer>();
            var entrance = waypoints.GetWayPoint(WaypointIds.Entrance);
            var talking = waypoints.GetWayPoint(WaypointIds.CatTalking);

            provider.SpawnPlotCharacter(Characters.Kot, entrance);
            var cat = Find<CharacterCatView>();
            Assert.Equal(entrance.Position, cat.transform.position);
            var model = provider.GetPlotCharacter(Characters.Kot);
            Assert.IsType<CharacterModel>(model);

            model.SetWayPoints(new[] { talking });
            GameHost.RunFrames(2);
            Assert.False(model.IsMoveComplete);
            Assert.True(GameHost.RunUntil(() => model.IsMoveComplete, 600));
            Assert.True(Vector3.Distance(talking.Position, cat.transform.position) < 0.1f);

            model.Destroy();
            GameHost.RunFrames(2);
            Assert.True(cat == null);
            Assert.Null(provider.GetPlotCharacter(Characters.Kot));

            // A waitress as a story character is made by the waitresses' spawner, in her plot state.
            provider.SpawnPlotCharacter(Characters.Masha, entrance);
            Assert.IsAssignableFrom<IGirlModel>(provider.GetPlotCharacter(Characters.Masha));
            Assert.NotNull(Find<GirlView>());
            GameHost.RunFrames(2);
            AssertNoExceptions();
        }
    }
}
