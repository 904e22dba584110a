#!/usr/bin/env bash
# errors.sh: the check build's errors (every .cs file of the parts and of src/, pending ones included, no XAML).
#   build/errors.sh [--log FILE] [--dir DIR] [--missing] [--list] [PATH-PREFIX...]
#   --log FILE  read a log of an earlier check build instead of building
#   --dir DIR   check build output folder (default: check-out/Suite), so helpers can build side by side
#   --missing   print the missing type and namespace names (CS0246, CS0234) with how many files use each
#   --list      print the errors themselves (file(line,col): code: message), one a line
#   --deep      also the errors inside method bodies, which csc holds back while any declaration
#               has an error: a Roslyn pass (build/diag) over the same files and references
#   PATH-PREFIX repo-relative prefixes; only errors in files under them are counted
set -u
top=$(cd "$(dirname "$0")/.." && pwd)
log="" dir="" missing=0 list=0 deep=0 prefixes=()
while (( $# )); do
  case "$1" in
    --log) log=$2; shift 2;;
    --dir) dir=$2; shift 2;;
    --missing) missing=1; shift;;
    --list) list=1; shift;;
    --deep) deep=1; shift;;
    -h|--help) sed -n '2,9p' "$0"; exit 0;;
    *) prefixes+=("${1#./}"); shift;;
  esac
done
args=(-p:Check=true)
[[ -n $dir ]] && args+=("-p:CheckDir=$(realpath -m "$dir")")
if (( deep )); then
  out=${dir:-$top/check-out}; mkdir -p "$out"
  dotnet restore "$top/Suite/Suite.csproj" "${args[@]}" -v:q > /dev/null 2>&1
  dotnet msbuild "$top/Suite/Suite.csproj" "${args[@]}" -t:ResolveReferences -getItem:ReferencePath 2>/dev/null |
    sed -nE 's/^ *"Identity": "(.*)",$/\1/p' > "$out/refs.txt"
  dotnet build "$top/build/diag/diag.csproj" -v:q -nologo -o "$out/diag" > /dev/null 2>&1 || { echo "errors.sh: build/diag does not build"; exit 2; }
  log=$(mktemp)
  dotnet "$out/diag/diag.dll" "$out/refs.txt" "$top" > "$log" 2>&1
elif [[ -z $log ]]; then
  log=$(mktemp)
  dotnet build "$top/Suite/Suite.csproj" "${args[@]}" -v:q -clp:NoSummary -nologo > "$log" 2>&1
fi
# one line an error, repo-relative path, duplicates dropped
errs=$(grep -E ': error [A-Z]+[0-9]+:' "$log" | sed -E "s#^ *$top/##; s# \[[^]]*\]\$##" | sort -u)
if (( ${#prefixes[@]} )); then
  errs=$(awk -v p="${prefixes[*]}" 'BEGIN{n=split(p,a," ")} {for(i=1;i<=n;i++) if (index($0,a[i])==1) {print; next}}' <<<"$errs")
fi
if [[ -z $errs ]]; then echo "no errors"; exit 0; fi
if (( missing )); then
  grep -E 'error CS(0246|0234):' <<<"$errs" | sed -E "s/^([^(]*)\(.*error (CS[0-9]+): .*name '([^']+)'( does not exist in the namespace '([^']+)')?.*/\1\t\5\t\3/" |
    awk -F'\t' '{n=($2!="" ? $2"."$3 : $3); k=n"\t"$1; if(!(k in s)){s[k]=1; c[n]++}} END{for(n in c) printf "%6d  %s\n", c[n], n}' | sort -rn
  exit 0
fi
if (( list )); then echo "$errs"; exit 0; fi
echo "== by code"; sed -E 's/.*: error ([A-Z]+[0-9]+):.*/\1/' <<<"$errs" | sort | uniq -c | sort -rn
echo "== by file"; sed -E 's/^([^(]*)\(.*/\1/' <<<"$errs" | sort | uniq -c | sort -rn
echo "== $(wc -l <<<"$errs") errors in $(sed -E 's/^([^(]*)\(.*/\1/' <<<"$errs" | sort -u | wc -l) files"
