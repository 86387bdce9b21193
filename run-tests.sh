#!/usr/bin/env bash
# Construit tout et lance tous les tests. Dernière ligne : "N passed, N failed" (somme de tout).
cd "$(dirname "$0")"
passed=0
failed=0

# Ajoute les compteurs de la dernière ligne "N passed, N failed" du journal $1 ; sans elle, un échec.
compter() {
    local ligne
    ligne=$(grep -E '^[0-9]+ passed, [0-9]+ failed' "$1" | tail -1)
    if [ -z "$ligne" ]; then failed=$((failed + 1)); return; fi
    passed=$((passed + $(echo "$ligne" | cut -d' ' -f1)))
    failed=$((failed + $(echo "$ligne" | cut -d' ' -f3)))
}

# --- 001 et 002 : les deux programmes WinForms (net48, lancés par Mono sous Xvfb) ---
construit=1
for projet in 001_MoteurRT11/src/MoteurRT1.1/MoteurRT.csproj 002_MoteurDPE/src/Moteur_DPE-master/MoteurDPE/MoteurDPE.csproj; do
    dotnet build -c Release "$projet" || { echo "ECHEC de la construction : $projet"; construit=0; }
done
if [ $construit = 1 ]; then
    journal=$(mktemp)
    /usr/bin/python3 tests/programs/run_tests.py | tee "$journal"
    compter "$journal"
else
    failed=$((failed + 1))
fi

# --- 003_COMETH : la bibliothèque, ses tests xunit (dotnet test) et l'exemple du README ---
dotnet build -c Release 003_COMETH/example/COMETH.Example.csproj || { echo "ECHEC de la construction : 003_COMETH/example"; failed=$((failed + 1)); }
journal=$(mktemp)
dotnet test -c Release 003_COMETH/tests/COMETH.Tests/COMETH.Tests.csproj | tee "$journal"
# Résumé de dotnet test ("Failed:     0, Passed:     3, ...") converti en "N passed, N failed" pour compter
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+),.*/\2 passed, \1 failed/p' "$journal" > "$journal.compte"
compter "$journal.compte"
# --- fin 003_COMETH ---

echo "$passed passed, $failed failed"
[ "$failed" = 0 ] && [ "$passed" -gt 0 ]
