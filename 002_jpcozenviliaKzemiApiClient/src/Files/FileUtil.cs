/*
 * Serializes asynchronous reads, writes and deletes so that calls made through this class on the
 * same path string run one at a time, while calls on different paths run in parallel. Each public
 * operation waits on a per-path semaphore kept in a shared static dictionary, runs the file I/O on
 * a thread-pool task, and releases the semaphore in a finally block only if it was taken. Reads
 * return null for a missing file, and a cancellation by the caller's own token ends quietly. Every
 * other failure is rethrown as an AppException of the File type.
 */
using jp.co.zenvilia.KzemiApiClient.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Files
{
    /// <summary>
    /// ファイルユーティリティクラス
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// ファイルロックオブジェクト
        /// </summary>
        private static readonly IDictionary<string, SemaphoreSlim> semaphoreList
            = new Dictionary<string, SemaphoreSlim>();

        #region プライベートメソッド
        /// <summary>
        /// ロック
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <returns></returns>
        private static async Task WaitAsync(string path, CancellationToken token)
        {
            // Null and empty paths are rejected before any dictionary entry is made. This throw
            // happens inside each caller's try block, so the caller's general catch wraps this
            // AppException in another AppException.
            if (string.IsNullOrEmpty(path))
            {
                throw new AppException(new ArgumentNullException(nameof(path)), AppExceptionType.File);
            }
            
            SemaphoreSlim item;
            // The dictionary itself is the lock object, so look-up and insert happen as one step
            // and two first callers for the same path cannot each create their own semaphore. The
            // lock ends before the semaphore wait, so a long wait on one path never blocks callers
            // of other paths.
            lock (semaphoreList)
            {
                // Keys use default ordinal string comparison, so one file named by two different
                // strings, such as a relative and a full path or different letter case, gets two
                // semaphores and is not serialized. Nothing removes entries, so one semaphore per
                // distinct path string stays for the life of the process.
                if (!semaphoreList.TryGetValue(path, out item))
                {
                    // An initial and maximum count of 1 makes this a mutual-exclusion lock with
                    // one holder at a time.
                    item = new SemaphoreSlim(1, 1);
                    semaphoreList.Add(path, item);
                }
            }

            // With a real token, cancelling while queued ends the wait with a cancellation
            // exception and without taking the semaphore, so the caller's acquired flag stays
            // false and nothing is released. A default token equals CancellationToken.None and
            // takes the untimed branch below.
            if (token != CancellationToken.None)
            {
                await item.WaitAsync(token);
            }
            else
            {
                // Waits with no timeout until the current holder of this path calls Release.
                await item.WaitAsync();
            }
        }
        /// <summary>
        /// 解除
        /// </summary>
        /// <param name="path">ファイルパス</param>
        private static void Release(string path)
        {
            // Called only after WaitAsync has taken the path, so its semaphore is always there.
            lock (semaphoreList)
            {
                // Release lets exactly one queued WaitAsync on this path continue; a release
                // without a matching wait would exceed the maximum count of 1 and throw
                // SemaphoreFullException.
                semaphoreList[path].Release();
            }
        }
        #endregion
        #region パブリックメソッド
        #region 読み込み
        /// <summary>
        /// ファイルからテキストコンテンツを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// テキスト
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<string> ReadTextAsync(string path)
        {
            // Defaults to UTF-8 and no cancellation.
            return await ReadTextAsync(path, Encoding.UTF8, CancellationToken.None);
        }
        /// <summary>
        /// ファイルからテキストコンテンツを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="encoding">エンコード</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// テキスト
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<string> ReadTextAsync(string path, Encoding encoding)
        {
            // No cancellation; the wait and the read run until they finish or fail.
            return await ReadTextAsync(path, encoding, CancellationToken.None);
        }

        /// <summary>
        /// ファイルからテキストコンテンツを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// テキスト
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<string> ReadTextAsync(string path, CancellationToken token)
        {
            // Keeps the UTF-8 default and passes the caller's token on.
            return await ReadTextAsync(path, Encoding.UTF8, token);
        }

        /// <summary>
        /// ファイルからテキストコンテンツを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="encoding">エンコード</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// テキスト
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<string> ReadTextAsync(string path, Encoding encoding, CancellationToken token)
        {
            // The flag turns true only after WaitAsync returns, so a failed or cancelled wait
            // never releases a slot that another caller holds.
            bool acquired = false;
            try
            {
                await WaitAsync(path, token);
                acquired = true;

                // The token goes to both Task.Run and the read, so cancellation can stop the work
                // before the delegate starts or while the file is read; either way the exception
                // carries this token and is handled quietly below.
                if (token != CancellationToken.None)
                {
                    return await Task.Run(async () =>
                    {
                        // A missing file gives null instead of an error, so null means either no
                        // file or a cancelled call, and the value alone cannot tell them apart.
                        // The existence check and the read both run under this path's semaphore,
                        // so no other call through this class can delete the file between them.
                        if (!File.Exists(path))
                        {
                            return null;
                        }

                        // Reads the whole file into one string. ConfigureAwait(false) keeps the
                        // continuation on the pool thread.
                        return await File.ReadAllTextAsync(path, encoding, token)
                                        .ConfigureAwait(false);

                    }, token);
                }
                else
                {
                    // Same work without a token, so once started this read cannot be cancelled.
                    return await Task.Run(async () =>
                    {
                        if (!File.Exists(path))
                        {
                            return null;
                        }

                        return await File.ReadAllTextAsync(path, encoding)
                                        .ConfigureAwait(false);
                    });
                }
            }
            catch (TaskCanceledException ex)
            {
                // TaskCanceledException derives from OperationCanceledException, so it must be
                // caught first; both handlers apply the same rule. Only cancellation carrying the
                // caller's own token becomes a quiet null. With CancellationToken.None, or with an
                // exception that carries another token, it becomes an AppException.
                if (token != CancellationToken.None)
                {
                    // Example: a writer holds this path and the caller cancels its token; the wait
                    // ends with an exception carrying that token, the comparison matches, and null
                    // is returned without reading.
                    if (ex.CancellationToken == token)
                    {
                        return null;
                    }
                }

                // A cancellation from any other source counts as a failure.
                throw new AppException(ex, AppExceptionType.File);
            }
            catch (OperationCanceledException ex)
            {
                // Handles cancellation thrown as the base type instead of TaskCanceledException,
                // with the same token test.
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        return null;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (Exception ex)
            {
                // Any other error, such as a denied access or an invalid path, is wrapped so
                // callers catch a single exception type.
                throw new AppException(ex, AppExceptionType.File);
            }
            finally
            {
                // Once the path is held, this releases it on every exit path, including the quiet
                // returns after cancellation and the early null for a missing file, so the next
                // waiter on this path can proceed.
                if (acquired)
                {
                    Release(path);
                }
            }
        }

        /// <summary>
        /// ファイルからバイナリデータを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// バイナリ
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<byte[]> ReadDataAsync(string path)
        {
            // No cancellation.
            return await ReadDataAsync(path, CancellationToken.None);
        }

        /// <summary>
        /// ファイルからバイトデータを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// バイナリ
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<byte[]> ReadDataAsync(string path, CancellationToken token)
        {
            // Uses the same lock, cancellation and error pattern as ReadTextAsync, with a byte
            // read in place of the text read.
            bool acquired = false;
            try
            {
                await WaitAsync(path, token);
                acquired = true;

                if (token != CancellationToken.None)
                {
                    return await Task.Run(async () =>
                    {
                        // Only a missing file gives null; an existing empty file gives an empty
                        // array.
                        if (!File.Exists(path))
                        {
                            return null;
                        }

                        // Loads the whole file into one array, so a file of 2 GB or more fails
                        // with an IOException, which the general catch wraps in an AppException.
                        return await File.ReadAllBytesAsync(path, token)
                                        .ConfigureAwait(false);
                    }, token);
                }
                else
                {
                    return await Task.Run(async () =>
                    {
                        if (!File.Exists(path))
                        {
                            return null;
                        }

                        return await File.ReadAllBytesAsync(path)
                                        .ConfigureAwait(false);
                    });
                }
            }
            catch (TaskCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        // The caller's own cancellation ends the read with null.
                        return null;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (OperationCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        return null;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (Exception ex)
            {
                throw new AppException(ex, AppExceptionType.File);
            }
            finally
            {
                if (acquired)
                {
                    Release(path);
                }
            }
        }

        /// <summary>
        /// ファイルからストリームを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// ストリーム
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<MemoryStream> ReadAsStreamAsync(string path)
        {
            // No cancellation.
            return await ReadAsStreamAsync(path, CancellationToken.None);
        }

        /// <summary>
        /// ファイルからストリームを読み込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <returns>
        /// 結果
        /// ・成功
        /// ストリーム
        /// ・失敗
        /// null
        /// </returns>
        /// <exception cref="AppException">ファイルの読み込みに失敗</exception>
        public static async Task<MemoryStream> ReadAsStreamAsync(string path, CancellationToken token)
        {
            // Follows the same pattern again and returns the bytes wrapped in a stream.
            bool acquired = false;
            try
            {
                await WaitAsync(path, token);
                acquired = true;

                if (token != CancellationToken.None)
                {
                    return await Task.Run(async () =>
                    {
                        if (!File.Exists(path))
                        {
                            return null;
                        }

                        // Passing false makes the MemoryStream read-only, positioned at 0 over the
                        // whole file content. The file handle is closed once the bytes are read,
                        // so the returned stream is tied to neither the file nor the lock. The
                        // caller owns it and disposes it.
                        return new MemoryStream(await File.ReadAllBytesAsync(path, token)
                                                          .ConfigureAwait(false), false);
                    }, token);
                }
                else
                {
                    return await Task.Run(async () =>
                    {
                        if (!File.Exists(path))
                        {
                            return null;
                        }

                        // Same work without a token.
                        return new MemoryStream(await File.ReadAllBytesAsync(path)
                                                          .ConfigureAwait(false), false);
                    });
                }
            }
            catch (TaskCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        return null;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (OperationCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        // The caller's own cancellation ends the call with null and no stream.
                        return null;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (Exception ex)
            {
                throw new AppException(ex, AppExceptionType.File);
            }
            finally
            {
                if (acquired)
                {
                    Release(path);
                }
            }
        }

        #endregion
        #region 書き込み
        /// <summary>
        /// ファイルにテキスト コンテンツを書き込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="contents">ファイル内容</param>
        /// <exception cref="AppException">ファイルの書き込みに失敗</exception>
        public static async Task WriteTextAsync(string path, string contents)
        {
            // Encoding.UTF8 carries a byte order mark, which the text write puts at the start of
            // the file.
            await WriteTextAsync(path, contents, Encoding.UTF8, CancellationToken.None);
        }
        /// <summary>
        /// ファイルにテキスト コンテンツを書き込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="contents">ファイル内容</param>
        /// <param name="encoding">エンコード</param>
        /// <exception cref="AppException">ファイルの書き込みに失敗</exception>
        public static async Task WriteTextAsync(string path, string contents, Encoding encoding)
        {
            // No cancellation; the chosen encoding is passed on.
            await WriteTextAsync(path, contents, encoding, CancellationToken.None);
        }

        /// <summary>
        /// ファイルにテキスト コンテンツを書き込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="contents">ファイル内容</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <exception cref="AppException">ファイルの書き込みに失敗</exception>
        public static async Task WriteTextAsync(string path, string contents, CancellationToken token)
        {
            await WriteTextAsync(path, contents, Encoding.UTF8, token);
        }

        /// <summary>
        /// ファイルにテキスト コンテンツを書き込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="contents">ファイル内容</param>
        /// <param name="encoding">エンコード</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <exception cref="AppException">ファイルの書き込みに失敗</exception>
        public static async Task WriteTextAsync(string path, string contents, Encoding encoding, CancellationToken token)
        {
            // Same lock and error pattern as the read methods, but a quiet cancellation returns
            // with nothing to report.
            bool acquired = false;
            try
            {
                await WaitAsync(path, token);
                acquired = true;

                if (token != CancellationToken.None)
                {
                    await Task.Run(async () =>
                    {
                        // A null contents is written as an empty string, so the file is still
                        // created or truncated. Any existing file is replaced completely; a
                        // missing directory fails and is wrapped in an AppException.
                        await File.WriteAllTextAsync(path, contents ?? string.Empty, encoding, token)
                                  .ConfigureAwait(false);

                    }, token);
                }
                else
                {
                    await Task.Run(async () =>
                    {
                        // Same write without a token.
                        await File.WriteAllTextAsync(path, contents ?? string.Empty, encoding)
                                  .ConfigureAwait(false);
                    });
                }
            }
            catch (TaskCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        // A write cancelled by the caller's own token returns without error, and
                        // nothing tells the caller whether all, part or none of the text reached
                        // the file.
                        return;
                    }
                }

                // A cancellation carrying any other token is treated as a failure.
                throw new AppException(ex, AppExceptionType.File);
            }
            catch (OperationCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        return;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (Exception ex)
            {
                // Other errors, such as a denied access or a missing directory, are wrapped in an
                // AppException.
                throw new AppException(ex, AppExceptionType.File);
            }
            finally
            {
                if (acquired)
                {
                    Release(path);
                }
            }
        }

        /// <summary>
        /// ファイルにバイナリデータを書き込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="data">ファイル内容</param>
        /// <exception cref="AppException">ファイルの書き込みに失敗</exception>
        public static async Task WriteDataAsync(string path, byte[] data)
        {
            // No cancellation.
            await WriteDataAsync(path, data, CancellationToken.None);
        }

        /// <summary>
        /// ファイルにバイナリデータを書き込みます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="data">ファイル内容</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <exception cref="AppException">ファイルの書き込みに失敗</exception>
        public static async Task WriteDataAsync(string path, byte[] data, CancellationToken token)
        {
            // Same lock, cancellation and error pattern as WriteTextAsync.
            bool acquired = false;
            try
            {
                await WaitAsync(path, token);
                acquired = true;

                if (token != CancellationToken.None)
                {
                    await Task.Run(async () =>
                    {
                        // Replaces any existing file. A null array makes the write throw an
                        // ArgumentNullException, which the general catch wraps; an empty array
                        // leaves a zero-length file.
                        await File.WriteAllBytesAsync(path, data, token)
                                    .ConfigureAwait(false);

                    }, token);
                }
                else
                {
                    await Task.Run(async () =>
                    {
                        // Same write without a token.
                        await File.WriteAllBytesAsync(path, data)
                                    .ConfigureAwait(false);

                    });
                }
            }
            catch (TaskCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        // The caller's own cancellation returns quietly, as in WriteTextAsync.
                        return;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (OperationCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        return;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (Exception ex)
            {
                throw new AppException(ex, AppExceptionType.File);
            }
            finally
            {
                if (acquired)
                {
                    Release(path);
                }
            }
        }
        #endregion

        #region 削除
        /// <summary>
        /// ファイルを削除します
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <exception cref="AppException">ファイルの削除に失敗</exception>
        public static async Task DeleteAsync(string path)
        {
            // No cancellation.
            await DeleteAsync(path, CancellationToken.None);
        }

        /// <summary>
        /// ファイルを削除します
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="token">キャンセルトークン参照</param>
        /// <exception cref="AppException">ファイルの削除に失敗</exception>
        public static async Task DeleteAsync(string path, CancellationToken token)
        {
            // Same lock, cancellation and error pattern as the other operations.
            bool acquired = false;
            try
            {
                await WaitAsync(path, token);
                acquired = true;

                // Task.Run checks the token only before the delegate starts; File.Delete takes no
                // token, so once the delegate has started the delete runs to the end.
                if (token != CancellationToken.None)
                {
                    await Task.Run(() =>
                    {
                        // A missing file counts as already deleted and ends without error. The
                        // check also lets a path whose directory does not exist return quietly,
                        // because File.Delete would throw a DirectoryNotFoundException for it.
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }, token);
                }
                else
                {
                    await Task.Run(() =>
                    {
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    });
                }
            }
            catch (TaskCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        // The caller's own cancellation returns quietly, and the file may or may
                        // not still exist.
                        return;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (OperationCanceledException ex)
            {
                if (token != CancellationToken.None)
                {
                    if (ex.CancellationToken == token)
                    {
                        return;
                    }
                }

                throw new AppException(ex, AppExceptionType.File);
            }
            catch (Exception ex)
            {
                // Other errors, such as a denied access or a file in use, are wrapped in an
                // AppException.
                throw new AppException(ex, AppExceptionType.File);
            }
            finally
            {
                if (acquired)
                {
                    Release(path);
                }
            }
        }
        #endregion
        #endregion
    }
}
