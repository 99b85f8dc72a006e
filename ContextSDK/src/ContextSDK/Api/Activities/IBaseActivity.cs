/*
 * Describes an activity record: identifiers for its communication, resource, parent and
 * participant, a timestamp, and an async step that stores it.
 */
using System;
using System.Threading.Tasks;
using ContextSDK.Model;
using ContextSDK.Model.Persistence;

namespace ContextSDK.Api.Activities
{
    internal interface IBaseActivity
    {
        Guid GuId { get; set; }

        Guid CommunicationGuId { get; set; }

        Guid ResourceGuId { get; set; }

        Guid ParentGuId { get; set; }

        Guid ParticipantGuId { get; set; }

        String ParticipantName { get; set; }

        long Timestamp { get; set; }

        /// <summary>
        /// Takes the API client as well as the caller's persistence, typed by the caller's own
        /// user, communication and message models.
        /// </summary>
        Task AddActivityDataToDataStoreAsync<TUser, TCommunication, TMessage>(ContextApi api,
            IActivityPersistence<TUser, TCommunication, TMessage> activityPersistence)
            where TUser : IContextUser
            where TCommunication : IContextCommunication
            where TMessage : IContextMessage;
    }
}
