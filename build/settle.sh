#!/usr/bin/env bash
# settle.sh: bring into the ordinary build every pending file that compiles now.
# Starts from all files (less excluded.txt), builds, moves the files with errors into pending.txt,
# and builds again until the build passes. A .xaml file and its .xaml.cs go in and out together.
#   build/settle.sh [--seed FILE]   FILE: paths to leave out from the start (e.g. the files with
#                                   errors in an errors.sh --deep pass), which saves rounds
set -u
top=$(cd "$(dirname "$0")/.." && pwd)
pending=""
[[ ${1:-} == --seed ]] && pending=$(cat "$2")
cd "$top"
for round in $(seq 1 60); do
  excluded=$(sed -E 's/\s*#.*//; /^\s*$/d' build/excluded.txt)
  all=$( (find src ???_* -name '*.cs' -o -name '*.xaml' 2>/dev/null) | sort)
  out=$(comm -23 <(echo "$all") <(echo "$excluded" | sort))
  printf '%s\n' "$pending" | sed '/^$/d' | sort -u > build/pending.txt
  log=$(mktemp)
  dotnet build Suite/Suite.csproj -v:q -clp:NoSummary -nologo > "$log" 2>&1
  bad=$(grep -E ': error [A-Z]+[0-9]+:' "$log" | sed -E "s#^ *##; s#\(.*##; s#: error.*##" | sort -u | python3 build/blame.py | sort -u)
  if [[ -z $bad ]]; then
    if grep -qE 'error' "$log" && ! grep -q 'Build succeeded' "$log"; then echo "settle: errors without a file:"; grep error "$log" | head; exit 1; fi
    echo "settle: build passes after $round rounds; $(sed '/^$/d' build/pending.txt | wc -l) files pending"; exit 0
  fi
  unknown=$(comm -23 <(echo "$bad") <(echo "$out") | grep -vE '^(src/|[0-9]{3}_)' || true)
  if [[ -n $unknown ]]; then echo "settle: errors outside the part files:"; echo "$unknown" | head; grep -E ': error' "$log" | grep -F "$(echo "$unknown" | head -1)" | head -5; exit 1; fi
  add=$(for f in $bad; do echo "$f"; case $f in *.xaml.cs) [[ -f ${f%.cs} ]] && echo "${f%.cs}";; *.xaml) [[ -f $f.cs ]] && echo "$f.cs";; esac; done)
  pending=$(printf '%s\n%s\n' "$pending" "$add")
  echo "settle: round $round: $(echo "$bad" | wc -l) files with errors"
done
echo "settle: did not settle"; exit 1
