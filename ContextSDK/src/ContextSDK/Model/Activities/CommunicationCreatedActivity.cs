/*
 * Tags an activity as the CommunicationCreated type by overriding ActivityType, adding no members
 * beyond its base.
 */
using ContextSDK.Model.Activities;

namespace ContextSDK.Model.Activities
{
    public class CommunicationCreatedActivity : CommunicationActivityBase
    {
        public override ActivityType ActivityType => ActivityType.CommunicationCreated;
    }
}
