/*
 * Common fields of a server response: a status code, the sv value, an error message and the server
 * time.
 */
namespace DRADELOR.DTO{
    public interface IResponse {
        int      res_status                { get; }    
        int      sv                        { get; }   
        string   err_msg                   { get; }  
        int      now                       { get; }        // サーバ時間
    }
}
