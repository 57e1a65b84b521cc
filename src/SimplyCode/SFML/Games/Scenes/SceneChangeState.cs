namespace SimplyCode.SFML.Games.Scenes
{
    /// <summary>
    /// A request to show the scene TargetSceneId, made by the scene RequesterSceneId.
    /// </summary>
    public class SceneChangeState
    {
        public SceneChangeState(string targetSceneId, string requesterSceneId)
        {
            TargetSceneId = targetSceneId;
            RequesterSceneId = requesterSceneId;
        }

        public string TargetSceneId { get; }
        public string RequesterSceneId { get; }
    }

    /// <summary>
    /// A change request whose ids are the class names of the two scenes.
    /// </summary>
    public class SceneChangeState<TTarget, TRequester> : SceneChangeState
        where TTarget : Scene
        where TRequester : Scene
    {
        public SceneChangeState()
            : base(typeof(TTarget).Name, typeof(TRequester).Name)
        {
        }
    }
}
