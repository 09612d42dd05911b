/*
 * Converts a parsed server response into an observable, so callers handle every status by
 * subscribing rather than by branching themselves. Status 0 passes the response through, unless a
 * verify result is nonzero or the master-data version check asks for an update while checkSV is
 * true. Every other status becomes an error observable whose exception type depends on the code.
 */
using DRADELOR.DTO;
using LitJson;
using UniRx;
using System;

namespace DRADELOR {
    /// <summary>
    /// Response statusに応じた処理を行うクラス
    /// </summary>
    public static class ResStatusHandler
    {
        /// <summary>
        /// Response statusチェック
        /// 0 正常
        /// 1 トースト表示して処理を終わる
        /// 200 アプリ更新が必要
        /// 201 メンテナンス中
        /// 204 セッションとれなかった
        /// 300 銀行口座がロック中
        /// </summary>
        public static IObservable<T> CheckResStatus<T>(T response, string rawText, bool checkSV) where T : IResponse {
            int resStatus = response.res_status;
            string errorMessage = response.err_msg;

        	if (resStatus == 0) {
        		// Even with status 0, a User_Verify whose result is nonzero is turned into a
        		// verify error.
        		if (response is User_Verify) {
        			User_Verify verify = response as User_Verify;
        			if (verify.result != 0) {
        				return Observable.Throw<T>(new LineVerifyException());
        			}
        		}
        		// When CheckVersion returns true, checkSV chooses between an update error and
        		// returning the response unchanged.
        		if (MasterData.Instance.CheckVersion(response.sv) == true) {
        			if (checkSV == true) {
        				return Observable.Throw<T>(new MasterDataUpdateException());
        			} else {
        				return Observable.Return(response);
        			}
        		}
        		return Observable.Return(response);
        	} else if (resStatus == 1) {
        		// A null or empty server message falls back to a localized text.
        		return Observable.Throw<T>(new ContraryException(string.IsNullOrEmpty(errorMessage) ? Localization.Get("lbl_system_unknownResStatus1") : errorMessage));
            } else if (resStatus == 200) {
                // アプリ更新が必要
                return Observable.Throw<T>(new ForceUpdateException());
            } else if (resStatus == 201) {
                // メンテナンス中
                Maintenance maintenance = JsonMapper.ToObject<Maintenance>(rawText);
                // rawText is parsed again as Maintenance, so it must hold the full JSON body, not
                // just the response fields.
                return Observable.Throw<T>(new MaintenanceException(maintenance.maintenance_info));
            } else if (resStatus == 204) {
                // sessionがとれなかった
                return Observable.Throw<T>(new SessionExpiredException());
            } else if (resStatus == 300) {
                // 口座がロック中
                return Observable.Throw<T>(new AccountIsNotAvailableException());
            } else {
                // リクエストを却下
                return Observable.Throw<T>(new RefusedException(resStatus));
            }
        }
    }
}
