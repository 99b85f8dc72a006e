/*
 * Logs a user in through the inherited API and copies server activities into a caller-supplied
 * store. A refresh re-checks the login, then fetches only activities newer than the store's last
 * refresh timestamp. Each activity writes its own data into the store, which also keeps the sync
 * position for the next refresh.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using ContextSDK.Api;
using ContextSDK.Api.Activities;
using ContextSDK.Model.Configuration;
using ContextSDK.Model.Persistence;

namespace ContextSDK
{
    public class Context<TUser, TCommunication, TMessage> : ContextApi, IContext
    where TUser : IContextUser
    where TCommunication : IContextCommunication
    where TMessage : IContextMessage
    {
        private readonly IActivityPersistence<TUser, TCommunication, TMessage> _activityPersistence;
        private bool _autoRefresh;
        public Context(IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence,
            ContextConfiguration contextConfiguration) : base(contextConfiguration)
        {
            _activityPersistence = activityPersistence;
            _autoRefresh = contextConfiguration.AutoRefresh;
        }

        /// <summary>
        /// Refreshes only after the login call completes, so the fetch runs under the new session.
        /// </summary>
        public async Task<Guid> LoginAsync(string userName, string password, bool autoRefresh)
        {
            Guid userGuid = await LoginAsync(userName, password);

            if (autoRefresh)
            {
                await RefreshAsync();
            }

            return userGuid;
        }

        public async Task RefreshAsync()
        {
            await CheckAndHandleRelogin();
            var apiActivities = Ctx_GetApiActivities(_activityPersistence.GetLastRefreshTimestamp());

            // A null result stops the refresh before any timestamp is moved.
            if (apiActivities == null) throw new ConstraintException(Messages.FetchingActivitiesFailed);

            foreach (var apiActivity in apiActivities.Activities)
                try
                {
                    var activity = apiActivity.Activity;
                    if (activity is IBaseActivity foundActivity)
                    {
                        await foundActivity.AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(this,
                            _activityPersistence);
                        // The timestamp advances only once an activity has been stored, so the
                        // next refresh starts after it.
                        _activityPersistence.SetLastRefreshTimestamp(foundActivity.Timestamp);
                    }
                }
                catch (Exception e)
                {
                    // A failing activity is written to the console and skipped, and the loop goes
                    // on to the next one.
                    Console.WriteLine(e);
                }
        }
    }
}
