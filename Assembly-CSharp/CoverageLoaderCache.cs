/*
 * Keeps at most three coverage loaders alive, keyed by their coverage definition's id, through a
 * lazily created singleton. Add replaces a loader that has the same id, or evicts one by
 * last-activation order when the cache is full, while Lock shields one id from that eviction.
 * Every path that drops a loader from the list disposes it first, and most operations leave
 * crash-report breadcrumbs. Init must run before instance is used, since nothing else creates it.
 */
using System;
using System.Collections.Generic;

public class CoverageLoaderCache
{
    public static CoverageLoaderCache instance { get; private set; }

    public static void Init() {
        if ( instance == null ) {
            instance = new CoverageLoaderCache();
        }
    }
    /// <summary>
    /// Eviction starts when a fourth loader arrives: three are held, and one non-locked loader is
    /// disposed to make room.
    /// </summary>
    const int maxSize = 3;
    /// <summary>
    /// Id of the single protected coverage, or null; only one id is locked at a time.
    /// </summary>
    string lockId;
    List<GameCamera.CoverageLoader> coverageLoaders = new List<GameCamera.CoverageLoader>();

    public bool Contains( HoleDef.CoverageDef c ) {
        return Find( c ) != null;
    }

    public bool Contains( GameCamera.CoverageLoader c ) {
        return coverageLoaders.IndexOf( c ) != -1;
    }

    public void Add( GameCamera.CoverageLoader c ) {
        int index = FindIndex( c.coverageDef.id );

        if ( index != -1 ) {
            // Adding the same instance twice changes nothing; a different loader for an id already
            // cached replaces and disposes the old one, so no id appears twice.
            if ( coverageLoaders[index] != c ) {
                Log( "Replacing coverage in cache: " + coverageLoaders[index].coverageDef.id );                
                CrittercismTORRIFEN.LeaveBreadcrumb( string.Format( "CoverageLoaderCache: Disposing: {0}", coverageLoaders[index].coverageDef.id ) );
                coverageLoaders[index].Dispose();
                coverageLoaders.RemoveAt( index );
            } else {
                return;
            }
        } else if ( coverageLoaders.Count >= maxSize ) {
            // Sorting reorders the list in place, and index 0 is the first entry under
            // CompareByLastActivated; if that entry is locked, index 1 goes instead, e.g. with A,
            // B, C cached, A locked and sorted first, B is disposed.
            coverageLoaders.Sort( GameCamera.CoverageLoader.CompareByLastActivated );
            if ( coverageLoaders[0].coverageDef.id != lockId ) {
                index = 0;
            } else {
                index = 1;
            }
            Log( "Purging coverage from cache: " + coverageLoaders[index].coverageDef.id );
            CrittercismTORRIFEN.LeaveBreadcrumb( string.Format( "CoverageLoaderCache: Pursing: {0}", coverageLoaders[index].coverageDef.id ) );
            coverageLoaders[index].Dispose();
            coverageLoaders.RemoveAt( index );
        }
        CrittercismTORRIFEN.LeaveBreadcrumb( string.Format( "CoverageLoaderCache: Adding: {0}", c.coverageDef.id ) );
        Log( "Adding coverage to cache: " + c.coverageDef.id );
        coverageLoaders.Add( c );
    }

    public void Remove( GameCamera.CoverageLoader c ) {
        if ( c.coverageDef != null ) {
            CrittercismTORRIFEN.LeaveBreadcrumb( string.Format( "CoverageLoaderCache: Remove: {0}", c.coverageDef.id ) );
        } else {
            CrittercismTORRIFEN.LeaveBreadcrumb( "CoverageLoaderCache: Remove" );
        }
        // Matches by instance, not id; a loader that is not in the list is left undisposed.
        int index = coverageLoaders.IndexOf( c );
        if ( index != -1 ) {
            coverageLoaders[index].Dispose();
            coverageLoaders.RemoveAt( index );
        }
    }

    public GameCamera.CoverageLoader Find( HoleDef.CoverageDef coverageDef ) {
        // A null def skips the search; both kinds of miss leave a breadcrumb and return null.
        int index = coverageDef != null ? FindIndex( coverageDef.id ) : -1;
        if ( index != -1 ) {
            return coverageLoaders[index];
        } else {
            if ( coverageDef == null ) {
                CrittercismTORRIFEN.LeaveBreadcrumb( "CoverageLoaderCache - def is null" );
            } else {
                CrittercismTORRIFEN.LeaveBreadcrumb( "CoverageLoaderCache - unable to find coverage:" + coverageDef.id );
            }
        }
        return null;
    }

    /// <summary>
    /// Protects the coverage from being purged.
    /// </summary>
    /// <param name="coverageDef"> The coverage to protect. </param>
    public void Lock( HoleDef.CoverageDef coverageDef ) {
        var id = coverageDef.id;
        int index = FindIndex( id );
        // The id is locked even when it is absent, so a loader added later under that id is
        // protected too.
        if ( index == -1 ) {
            DebugUtils.LogError( "Tried to lock nonexistent coverage loader: " + id );
        }
        lockId = coverageDef.id;
    }

    /// <summary>
    /// Unlocks the previously locked coverage.  Only one coverage can be locked at a time.
    /// </summary>
    /// <param name="coverageDef"> The coverage to unlock. </param>
    public void Unlock( HoleDef.CoverageDef coverageDef ) {
        var id = coverageDef.id;
        // A mismatched id keeps the existing lock; unlocking when no lock is held is silent.
        if ( id == lockId ) {
            lockId = null;
        } else if ( lockId != null ) {
            DebugUtils.LogWarning( string.Format( "Mismatched ids in unlock: lock={0} unlock={1}", lockId, id ) );
        }
    }

    /// <summary>
    /// Only coverage which is in the given list will be kept, the rest are purged.
    /// </summary>
    /// <param name="coverageDefs"> The coverage allowed to stay in the cache </param>
    public void Intersect( HoleDef.CoverageDef[] coverageDefs ) {
        for ( int i = 0 ; i < coverageLoaders.Count ; ) {
            // Array.IndexOf matches by the def object's Equals, not by id; i advances only on a
            // keep, because RemoveAt shifts the next loader into slot i.
            var index = Array.IndexOf( coverageDefs, coverageLoaders[i].coverageDef );
            if ( index == -1 ) {
                Log( "Intersect: Purging coverage: " + coverageLoaders[i].coverageDef.id );
                coverageLoaders[i].Dispose();
                coverageLoaders.RemoveAt( i );
            } else {
                Log( "Intersect: Keeping coverage: " + coverageLoaders[i].coverageDef.id );
                ++i;
            }
        }
    }

    public void Clear() {
        CrittercismTORRIFEN.LeaveBreadcrumb( "CoverageLoaderCache: Cleared" );
        for ( int i = 0 ; i < coverageLoaders.Count ; ++i ) {
            coverageLoaders[i].Dispose();
        }
        coverageLoaders.Clear();
        // The lock is dropped too, so coverage stays unprotected until Lock is called again.
        lockId = null;
    }

    private int FindIndex( string id ) {
        for ( int i = 0 ; i < coverageLoaders.Count ; ++i ) {
            // Returns the first loader with this id; Add keeps ids unique.
            if ( coverageLoaders[i].coverageDef.id == id ) {
                return i;
            }
        }
        return -1;
    }

    private void Log( string s ) {
    }

    public string[] GetAllCoverageIds() {
        List<string> ids = new List<string>();       
        for ( int i = 0 ; i < coverageLoaders.Count ; ++i ) {
            ids.Add( coverageLoaders[i].coverageDef.id );
        }
        return ids.ToArray();
    }
}
