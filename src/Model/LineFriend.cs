/*
 * Models one invitable friend from a line_friend record, with its invited flag exposed as a
 * read-only reactive property. InviteAsync calls the invite API and, on success, updates the local
 * user, marks the friend invited, lowers the remaining invitation count by one and emits the
 * reward list. Dispose releases both reactive properties.
 */
using System;
using System.Linq;

using DRADELOR.DTO;
using DRADELOR.UI;
using UniRx;

namespace DRADELOR.Model
{
    public class LineFriend : IDisposable
    {
        public LineFriend(line_friend line_friend)
        {
            // The read-only view wraps isInvited, so later changes from Update and InviteAsync
            // reach its subscribers.
            IsInvited = isInvited.ToReadOnlyReactiveProperty();
            Update(line_friend);
        }

        public string FriendID { get; private set; }
        public string Name { get; private set; }
        public string ImageUrl { get; private set; }
        public ReadOnlyReactiveProperty<bool> IsInvited { get; private set; }
        ReactiveProperty<bool> isInvited = new ReactiveProperty<bool>();

        public void Update(line_friend line_friend)
        {
            Name = line_friend.name;
            FriendID = line_friend.friend_id;
            ImageUrl = line_friend.image_url;
            // Only an is_invited of exactly 1 counts as invited; any other value, such as 0 or 2,
            // gives false.
            isInvited.Value = line_friend.is_invited == 1;
        }

        public IObservable<ResourcePair[]> InviteAsync()
        {
            return Observable.Create<ResourcePair[]>(observer => API.Friend_Invite(FriendID).Subscribe(r =>
            {
                LocalUser.Instance.Update(r.Response.t_user_status);

                ResourcePair[] restResPairs;
                GuidePush.ShowGuidePush(r.Response.cleared_guidepost);
                // A null or empty reward list both become an empty array, so subscribers never
                // receive null.
                restResPairs = r.Response.invitation_reward_list != null && r.Response.invitation_reward_list.Any() 
                    ? r.Response.invitation_reward_list 
                    : Enumerable.Empty<ResourcePair>().ToArray();
                isInvited.Value = true;
                LocalUser.Instance.SetRestFriendInvitationCount(LocalUser.Instance.RestFriendInvitationCount.Value - 1);
                Growthy.Event.Friend_Invite(BugFix.Instance.getErr(FriendID,"YOUR_ENCRYPTION_KEY", "YOUR_ENCRYPTION_IV"));
                observer.OnNext(restResPairs);
            }, observer.OnError, observer.OnCompleted));
        }

        public void Dispose()
        {
            IsInvited.Dispose();
            isInvited.Dispose();
        }
    }
}
